/*
 * Orders strings so that those that parse as numbers come before those that do not. Two numeric
 * strings are compared by their Int64 values, and two other strings are compared alphabetically,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using System.Collections;

namespace DalvaNex
{
    // Another comparer (whole numbers before text) under the name that SubGridStructure.cs builds; it stays out of the build.
    public partial class SubGrid
    {
        #region Semi Numeric Comparer

        public class SemiNumericComparer : IComparer<string>
        {
            public int Compare(string s1, string s2)
            {
                // Comparing by value puts "9" before "10", whereas a text comparison would put
                // "10" first.
                if (IsNumeric(s1) && IsNumeric(s2))
                    return Convert.ToInt64(s1).CompareTo(Convert.ToInt64(s2));

                if (IsNumeric(s1) && !IsNumeric(s2))
                    return -1;

                if (!IsNumeric(s1) && IsNumeric(s2))
                    return 1;

                // A null string is not numeric, so it reaches this line, where String.Compare
                // orders null before any string.
                return String.Compare(s1, s2, true);
            }

            public static bool IsNumeric(string value)
            {
                decimal x;
                return decimal.TryParse(value, out x);
            }
        }

        #endregion

    }
}
