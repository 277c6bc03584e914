// Stand-in for LiveCharts.Wpf's CartesianChart and Axis (not available here): draws the frame of
// a chart with its axes, their titles and labels (the X labels spread along the bottom, the Y
// axes' formatted scale stacked at the left).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class Axis : FrameworkElement
    {
        public IList<string> Labels { get; set; }

        public Func<double, string> LabelFormatter { get; set; }

        public string Title { get; set; }

        public double MinValue { get; set; } = 0;

        public double MaxValue { get; set; } = 100;
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    public class CartesianChart : FrameworkElement
    {
        private const double Margin = 40;

        public CartesianChart()
        {
            AxisX.CollectionChanged += (s, e) => InvalidateVisual();
            AxisY.CollectionChanged += (s, e) => InvalidateVisual();
        }

        public AxesCollection AxisX { get; } = new AxesCollection();

        public AxesCollection AxisY { get; } = new AxesCollection();

        protected override void OnRender(DrawingContext dc)
        {
            double width = ActualWidth, height = ActualHeight;
            if (width <= 2 * Margin || height <= 2 * Margin) return;

            var pen = new Pen(Brushes.Gray, 1);
            var origin = new Point(Margin * AxisY.Count, height - Margin);
            dc.DrawLine(pen, origin, new Point(width - 4, origin.Y));
            dc.DrawLine(pen, origin, new Point(origin.X, 4));

            foreach (var axis in AxisX)
            {
                var labels = axis.Labels ?? new List<string>();
                double step = labels.Count > 0 ? (width - 4 - origin.X) / labels.Count : 0;
                int every = Math.Max(1, labels.Count / 10);
                for (int i = 0; i < labels.Count; i += every)
                {
                    dc.DrawText(Text(labels[i]), new Point(origin.X + i * step, origin.Y + 2));
                }
                if (axis.Title != null) dc.DrawText(Text(axis.Title), new Point(origin.X, height - 18));
            }

            for (int a = 0; a < AxisY.Count; a++)
            {
                var axis = AxisY[a];
                double x = a * Margin;
                for (int i = 0; i <= 4; i++)
                {
                    double value = axis.MinValue + i * (axis.MaxValue - axis.MinValue) / 4;
                    string label = axis.LabelFormatter != null ? axis.LabelFormatter(value) : value.ToString(CultureInfo.CurrentCulture);
                    dc.DrawText(Text(label), new Point(x, origin.Y - i * (origin.Y - 4) / 4 - 12));
                }
                if (axis.Title != null) dc.DrawText(Text(axis.Title), new Point(x, 0));
            }
        }

        private FormattedText Text(string text) => new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.Black, 1.0);
    }
}
