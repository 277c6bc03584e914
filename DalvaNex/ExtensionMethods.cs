/*
 * Extension helpers for sequences, map objects, points, sizes, strings and input validation. The
 * sequence helpers compare two sequences as multisets and keep the first item per key. The map
 * helpers search objects by bounding box, scale sizes and convert a screen size to a map length.
 * The Validating handlers all follow one pattern: on failure they set e.Cancel and an
 * ErrorProvider message, and on success they clear it with an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.GeoObjects;

namespace ExtensionMethods
{
    public static class ListGenerics
    {
        /// <summary>
        /// The same items as often in both, in any order.
        /// </summary>
        public static bool UnorderedEqual<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            // Items of first are counted up and items of second counted down. Nulls cannot be
            // dictionary keys, so they are tallied in nullCount instead. Example: {a, a, null}
            // against {a, null, a} counts a=2 and nullCount=1, then brings both down to 0, giving
            // true.
            Dictionary<T, int> counts = new Dictionary<T, int>();
            int nullCount = 0;
            foreach (T item in first)
            {
                if (item == null) { nullCount++; continue; }
                int c;
                counts.TryGetValue(item, out c);
                counts[item] = c + 1;
            }
            foreach (T item in second)
            {
                if (item == null) { nullCount--; continue; }
                int c;
                // An item absent from first, or already used up, ends the check at once; {a}
                // against {a, a} fails on the second a.
                if (!counts.TryGetValue(item, out c) || c == 0) return false;
                counts[item] = c - 1;
            }
            // Counts left above zero mean first had extra items; {a, b} against {a} leaves b=1 and
            // gives false.
            return nullCount == 0 && counts.Values.All(c => c == 0);
        }

        /// <summary>
        /// The first item of every key, in the original order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            // HashSet.Add returns false for a key already seen, so later items with that key are
            // skipped. The result is lazy and calls key once per item as it is enumerated.
            HashSet<TKey> seen = new HashSet<TKey>();
            foreach (T item in items)
                if (seen.Add(key(item)))
                    yield return item;
        }

        /// <summary>
        /// The objects whose bounds come within tolerance (mm) of the point. For a pipeline this is
        /// its bounding box, so the caller measures the distance to the pipe itself.
        /// </summary>
        public static List<T> Search<T>(this List<T> items, GeoPointD pt, double tolerance) where T : IreneObject
        {
            // Only bounds intersecting the tolerance box around pt are kept, in the list's
            // original order.
            RectangleD box = DalvaNex.Conversion.BoundingBox(pt, tolerance);
            return items.Where(item => box.IntersectsWith(item.Bounds)).ToList();
        }
    }

    public static class PointExtensions
    {
        public static double Distance(this Point p1, Point p2)
        {
            // The straight-line distance in pixels; for example (0,0) to (3,4) gives 5.
            double dx = p1.X - p2.X;
            double dy = p1.Y - p2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public static class SizeExtensions
    {
        public static SizeF Scale(this SizeF sz, double factor)
        {
            return new SizeF((float)(sz.Width * factor), (float)(sz.Height * factor));
        }

        /// <summary>
        /// A size on the screen as a length on the map, in mm.
        /// </summary>
        public static SizeD ToWorld(this SizeF sz)
        {
            // The size is converted to world units first. Abs makes each side non-negative before
            // it is expressed in millimetres.
            SizeD w = ViewInterface.ToWorld(sz);
            return new SizeD(ViewInterface.WorldToLength(Math.Abs(w.Width)).mm, ViewInterface.WorldToLength(Math.Abs(w.Height)).mm);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// At most maxLength characters; null stays null.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength) return value;
            return value.Substring(0, maxLength);
        }
    }

    public static class TextBoxExtensions
    {
        /// <summary>
        /// Cancels the validation and shows the error when the text is no number.
        /// </summary>
        public static void NumberValidation(this TextBox tb, object sender, CancelEventArgs e, ErrorProvider ep)
        {
            if (!Validation.IsNumber(tb.Text))
            {
                e.Cancel = true;
                ep.SetError(tb, DalvaNex.Properties.Messages.Validation1);
            }
            else
                ep.SetError(tb, string.Empty);
        }

        public static void IsRequired(this TextBox tb, object sender, CancelEventArgs e, ErrorProvider ep)
        {
            // Text made only of whitespace counts as empty.
            Required(tb, string.IsNullOrWhiteSpace(tb.Text), e, ep);
        }

        public static void IsRequired(this ComboBox cb, object sender, CancelEventArgs e, ErrorProvider ep)
        {
            // The combo box passes when an item is selected or some text has been typed.
            Required(cb, cb.SelectedItem == null && string.IsNullOrWhiteSpace(cb.Text), e, ep);
        }

        private static void Required(Control c, bool empty, CancelEventArgs e, ErrorProvider ep)
        {
            if (empty)
            {
                e.Cancel = true;
                ep.SetError(c, DalvaNex.Properties.Messages.Validation3);
            }
            else
                ep.SetError(c, string.Empty);
        }

        public static void YearValidation(this TextBox tb, object sender, CancelEventArgs e, ErrorProvider ep)
        {
            Check(tb, Validation.IsYear(tb.Text), DalvaNex.Properties.Messages.Validation5, e, ep);
        }

        public static void EAN18Validation(this TextBox tb, object sender, CancelEventArgs e, ErrorProvider ep)
        {
            Check(tb, Validation.IsEAN18(tb.Text), DalvaNex.Properties.Messages.Validation6, e, ep);
        }

        /// <summary>
        /// Shared by the year and EAN18 handlers: the given message shows only when valid is false.
        /// </summary>
        private static void Check(Control c, bool valid, string message, CancelEventArgs e, ErrorProvider ep)
        {
            if (!valid)
            {
                e.Cancel = true;
                ep.SetError(c, message);
            }
            else
                ep.SetError(c, string.Empty);
        }

        /// <summary>
        /// As NumberValidation, and the number may not be below min.
        /// </summary>
        public static void MinNumberValidation(this TextBox tb, object sender, CancelEventArgs e, ErrorProvider ep, double min = 0)
        {
            // The minimum is tested only after the text has passed IsNumber, and the value it
            // compares is Validation.DblValue. Example: with min 0, the text "-2" fails here and
            // shows Validation2 formatted with 0.
            if (!Validation.IsNumber(tb.Text))
            {
                e.Cancel = true;
                ep.SetError(tb, DalvaNex.Properties.Messages.Validation1);
            }
            else if (Validation.DblValue < min)
            {
                e.Cancel = true;
                ep.SetError(tb, string.Format(DalvaNex.Properties.Messages.Validation2, min));
            }
            else
                ep.SetError(tb, string.Empty);
        }
    }
}
