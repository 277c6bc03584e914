// Stand-in for the parts of System.Windows.Forms.DataVisualization.Charting that a chart is made of
// (chart areas with their axes, series with their points, legends, titles and their collections),
// holding what the program's forms set and read. Chart.cs draws them.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastLine, Line, Column }

    public enum ChartDashStyle { NotSet, Dash, DashDot, Solid }

    public enum AxisType { Primary, Secondary }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum DateTimeIntervalType { Auto, Number, Hours, Days }

    /// <summary>FixedCount gives an axis about five intervals, VariableCount one per 60 pixels.</summary>
    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum TextAntiAliasingQuality { SystemDefault }

    /// <summary>A part of a chart; a change to it redraws the chart that holds it.</summary>
    public abstract class ChartElement
    {
        internal Chart Owner;
        internal ChartElement Parent;

        internal Chart Chart => Owner ?? Parent?.Chart;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Chart?.Invalidate();
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        private string name = "";
        public string Name { get => name; set => Set(ref name, value ?? ""); }
    }

    /// <summary>The elements of one kind in a chart, by index or by name.</summary>
    public class NamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart owner;

        internal NamedElementCollection(Chart owner) { this.owner = owner; }

        public T this[string name]
        {
            get
            {
                T found = this.FirstOrDefault(el => el.Name == name);
                if (found == null) throw new ArgumentException("No chart element named '" + name + "'.", nameof(name));
                return found;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            item.Owner = owner;
            base.SetItem(index, item);
            owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Invalidate();
        }
    }

    public class SeriesCollection : NamedElementCollection<Series>
    {
        internal SeriesCollection(Chart owner) : base(owner) { }
    }

    public class Title : ChartNamedElement
    {
        private string text = "";
        public string Text { get => text; set => Set(ref text, value ?? ""); }
    }

    public class Legend : ChartNamedElement
    {
        private bool enabled = true;
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
    }

    /// <summary>A place in percent: of the chart for a chart area, of the area for its inner plot.
    /// The chart writes where it last drew them.</summary>
    public class ElementPosition
    {
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
        public float Bottom => Y + Height;

        internal ElementPosition(float x, float y, float width, float height) { Set(x, y, width, height); }

        internal void Set(float x, float y, float width, float height)
        {
            X = x; Y = y; Width = width; Height = height;
        }
    }

    public class Grid : ChartElement
    {
        private bool enabled = true;
        private Color lineColor = Color.Black;
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public Color LineColor { get => lineColor; set => Set(ref lineColor, value); }
    }

    public class LabelStyle : ChartElement
    {
        private string format = "";
        private DateTimeIntervalType intervalType;
        /// <summary>The .NET format of the axis labels; empty gives a plain number or date.</summary>
        public string Format { get => format; set => Set(ref format, value ?? ""); }
        /// <summary>Days keeps the steps of a date axis to whole days.</summary>
        public DateTimeIntervalType IntervalType { get => intervalType; set => Set(ref intervalType, value); }
    }

    /// <summary>A text that stands on an axis between two values instead of the numbers.</summary>
    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
    }

    public class Axis : ChartElement
    {
        private string title = "";
        private Color titleForeColor = Color.Black;
        private double minimum = double.NaN, maximum = double.NaN, interval = double.NaN;
        private DateTimeIntervalType intervalType;
        private IntervalAutoMode intervalAutoMode;
        private bool isLogarithmic, isStartedFromZero = true;

        internal Axis(ChartArea area)
        {
            Parent = area;
            MajorGrid = new Grid { Parent = this };
            LabelStyle = new LabelStyle { Parent = this };
        }

        public string Title { get => title; set => Set(ref title, value ?? ""); }
        public Color TitleForeColor { get => titleForeColor; set => Set(ref titleForeColor, value); }
        /// <summary>NaN: from the data.</summary>
        public double Minimum { get => minimum; set => Set(ref minimum, value); }
        /// <summary>NaN: from the data.</summary>
        public double Maximum { get => maximum; set => Set(ref maximum, value); }
        /// <summary>The step between labels, in IntervalType units on a date axis, in decades on a
        /// logarithmic one; 0 or NaN: a round step chosen for the range.</summary>
        public double Interval { get => interval; set => Set(ref interval, value); }
        public DateTimeIntervalType IntervalType { get => intervalType; set => Set(ref intervalType, value); }
        public IntervalAutoMode IntervalAutoMode { get => intervalAutoMode; set => Set(ref intervalAutoMode, value); }
        public bool IsLogarithmic { get => isLogarithmic; set => Set(ref isLogarithmic, value); }
        /// <summary>An axis scaled from positive data starts at 0 (not for dates).</summary>
        public bool IsStartedFromZero { get => isStartedFromZero; set => Set(ref isStartedFromZero, value); }
        public Grid MajorGrid { get; }
        public LabelStyle LabelStyle { get; }
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();

        // The scale last worked out: From..To and Step in axis units (log10 of the values on a
        // logarithmic axis, OLE dates on a date axis).
        internal double From = 0, To = 1, Step = 0.2;
        internal bool IsDate, InUse;

        internal double ToAxis(double v) => isLogarithmic ? (v > 0 ? Math.Log10(v) : double.NaN) : v;

        /// <summary>Works out From, To and Step from the set limits and the data values.</summary>
        internal void Scale(double[] values, bool isDate, double margin, float pixels)
        {
            double[] vs = values.Select(ToAxis).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToArray();
            // Without points and limits there are no dates to show: the axis runs 0 to 1.
            IsDate = isDate && (vs.Length > 0 || !double.IsNaN(minimum));
            double lo = vs.Length > 0 ? vs.Min() - margin : 0, hi = vs.Length > 0 ? vs.Max() + margin : 1;
            if (isStartedFromZero && !IsDate && !isLogarithmic && vs.Length > 0)
            {
                if (lo > 0) lo = 0;
                if (hi < 0) hi = 0;
            }
            double setMin = ToAxis(minimum), setMax = ToAxis(maximum);
            if (!double.IsNaN(setMin)) lo = setMin;
            if (!double.IsNaN(setMax)) hi = setMax;
            if (hi <= lo)
            {
                double d = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (double.IsNaN(setMax)) hi = lo + d; else lo = hi - d;
            }
            int count = intervalAutoMode == IntervalAutoMode.VariableCount ? Math.Max(2, (int)(pixels / 60)) : 5;
            double step = interval;
            if (!double.IsNaN(step) && step > 0)
            {
                if (IsDate && intervalType == DateTimeIntervalType.Hours) step /= 24;
            }
            else if (isLogarithmic) step = Math.Max(1, Math.Ceiling((hi - lo) / 8));
            else if (IsDate) step = DateStep((hi - lo) / count);
            else step = RoundStep((hi - lo) / count);
            if (double.IsNaN(setMin)) lo = Math.Floor(lo / step + 1e-9) * step;
            if (double.IsNaN(setMax)) hi = Math.Ceiling(hi / step - 1e-9) * step;
            From = lo; To = hi; Step = step;
        }

        /// <summary>1, 2 or 5 times a power of ten, at least the given step.</summary>
        internal static double RoundStep(double rough)
        {
            if (rough <= 0 || double.IsNaN(rough) || double.IsInfinity(rough)) return 1;
            double p = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double f = rough / p;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * p;
        }

        private double DateStep(double rough)
        {
            double[] steps = { 1.0 / 24, 2.0 / 24, 3.0 / 24, 6.0 / 24, 12.0 / 24, 1, 2, 7, 14, 28, 91, 182, 365 };
            double min = LabelStyle.IntervalType == DateTimeIntervalType.Days ? 1 : 0;
            foreach (double s in steps)
                if (s >= rough && s >= min) return s;
            return Math.Ceiling(rough / 365) * 365;
        }

        /// <summary>The values in axis units where labels and grid lines stand.</summary>
        internal double[] Ticks()
        {
            double first = Math.Ceiling(From / Step - 1e-9) * Step;
            int n = (int)Math.Min(200, Math.Floor((To - first) / Step + 1e-9) + 1);
            return Enumerable.Range(0, Math.Max(0, n)).Select(i => first + i * Step).ToArray();
        }

        internal string Label(double t)
        {
            if (isLogarithmic) return Math.Pow(10, t).ToString(LabelStyle.Format.Length > 0 ? LabelStyle.Format : "G", CultureInfo.CurrentCulture);
            if (IsDate && t > -657435 && t < 2958465)
                return DateTime.FromOADate(t).ToString(LabelStyle.Format.Length > 0 ? LabelStyle.Format : (Step >= 1 ? "d" : "g"), CultureInfo.CurrentCulture);
            if (Math.Abs(t) < Step * 1e-9) t = 0;
            return Math.Round(t, 10).ToString(LabelStyle.Format.Length > 0 ? LabelStyle.Format : "G", CultureInfo.CurrentCulture);
        }
    }

    public class ChartArea : ChartNamedElement
    {
        private Color backColor = Color.Empty;
        private ChartDashStyle borderDashStyle = ChartDashStyle.NotSet;

        public ChartArea()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            AxisY2 = new Axis(this);
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        /// <summary>NotSet draws no frame around the plot.</summary>
        public ChartDashStyle BorderDashStyle { get => borderDashStyle; set => Set(ref borderDashStyle, value); }
        /// <summary>Where the area was last drawn, in percent of the chart.</summary>
        public ElementPosition Position { get; } = new ElementPosition(0, 0, 100, 100);
        /// <summary>Where the plot was last drawn, in percent of the area.</summary>
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition(10, 5, 85, 80);

        /// <summary>Scales the axes anew for the enabled series of this area and redraws.</summary>
        public void RecalculateAxesScale()
        {
            Chart chart = Chart;
            if (chart == null) return;
            chart.ScaleAxes(this, chart.Width * Position.Width * InnerPlotPosition.Width / 10000f,
                chart.Height * Position.Height * InnerPlotPosition.Height / 10000f);
            chart.Invalidate();
        }
    }

    public class DataPoint
    {
        internal DataPoint(double x, double[] y) { XValue = x; YValues = y; }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) { this.series = series; }

        /// <summary>Adds a point with the series' YValuesPerPoint y values (those not given are 0); a
        /// date x makes an Auto series a date series, an x that is no number places the point by its
        /// index.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            if (xValue is DateTime && series.XValueType == ChartValueType.Auto) series.XValueType = ChartValueType.DateTime;
            double x = ToDouble(xValue);
            if (double.IsNaN(x)) x = Count + 1;
            double[] y = new double[Math.Max(1, series.YValuesPerPoint)];
            for (int i = 0; i < y.Length && i < yValue.Length; i++) y[i] = ToDouble(yValue[i]);
            Add(new DataPoint(x, y));
            return Count - 1;
        }

        internal static double ToDouble(object v)
        {
            if (v is DateTime d) return d.ToOADate();
            if (v == null || v is DBNull || v is string) return double.NaN;
            try { return Convert.ToDouble(v, CultureInfo.InvariantCulture); }
            catch (InvalidCastException) { return double.NaN; }
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Chart?.Invalidate();
        }
    }

    public class Series : ChartNamedElement
    {
        private string chartArea = "", legend = "", legendText = "", xValueMember = "", yValueMembers = "";
        private Color color = Color.Empty;
        private int borderWidth = 1, yValuesPerPoint = 1;
        private ChartDashStyle borderDashStyle = ChartDashStyle.Solid;
        private SeriesChartType chartType = SeriesChartType.Column;
        private bool enabled = true, isVisibleInLegend = true;
        private AxisType yAxisType;
        private ChartValueType xValueType;

        public Series() { Points = new DataPointCollection(this); }

        /// <summary>The name of the chart area it is drawn in; empty: the first.</summary>
        public string ChartArea { get => chartArea; set => Set(ref chartArea, value ?? ""); }
        /// <summary>The name of the legend it is listed in; empty: the first.</summary>
        public string Legend { get => legend; set => Set(ref legend, value ?? ""); }
        /// <summary>Its text in the legend; empty: its name.</summary>
        public string LegendText { get => legendText; set => Set(ref legendText, value ?? ""); }
        /// <summary>Empty: a colour of the chart's own row, by the series' place.</summary>
        public Color Color { get => color; set => Set(ref color, value); }
        public int BorderWidth { get => borderWidth; set => Set(ref borderWidth, value); }
        public ChartDashStyle BorderDashStyle { get => borderDashStyle; set => Set(ref borderDashStyle, value); }
        public SeriesChartType ChartType { get => chartType; set => Set(ref chartType, value); }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public bool IsVisibleInLegend { get => isVisibleInLegend; set => Set(ref isVisibleInLegend, value); }
        public AxisType YAxisType { get => yAxisType; set => Set(ref yAxisType, value); }
        public ChartValueType XValueType { get => xValueType; set => Set(ref xValueType, value); }
        /// <summary>The property of the bound items that gives x; empty: their index from 1.</summary>
        public string XValueMember { get => xValueMember; set => Set(ref xValueMember, value ?? ""); }
        /// <summary>The properties of the bound items that give y, separated by commas.</summary>
        public string YValueMembers { get => yValueMembers; set => Set(ref yValueMembers, value ?? ""); }
        /// <summary>How many y values each point holds; the first is drawn.</summary>
        public int YValuesPerPoint { get => yValuesPerPoint; set => Set(ref yValuesPerPoint, value); }
        public DataPointCollection Points { get; }
    }
}
