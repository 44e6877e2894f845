// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's assembly of that name is a
// skeleton (new ChartArea().AxisY is null, CustomLabelsCollection is missing), so lanleRa's charts
// run on this small implementation. It declares only what the program calls; the elements here
// hold the settings, Chart.cs lays them out and draws them.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting {
	public enum SeriesChartType { FastPoint, Line, FastLine }
	public enum MarkerStyle { None, Cross, Triangle }
	public enum ChartDashStyle { Solid, Dot }
	public enum AxisType { Primary, Secondary }
	public enum AxisName { X, Y, Y2 }
	public enum AxisEnabled { Auto, True, False }
	[Flags] public enum LabelAutoFitStyles { None = 0 }
	public enum IntervalAutoMode { FixedCount, VariableCount }
	[Flags] public enum AreaAlignmentStyles { None = 0, PlotPosition = 1, AxesView = 2 }
	[Flags] public enum AreaAlignmentOrientations { None = 0, Vertical = 1 }
	public enum Docking { Right, Bottom }
	public enum LegendStyle { Table, Row }
	public enum LegendImageStyle { Rectangle }
	public enum ChartValueType { Auto, Int32 }
	public enum ChartImageFormat { Png, EmfDual }
	public enum ChartElementType { Nothing, PlottingArea }

	static class Util {
		/// <summary>Stores a setting and has the chart (when the element is on one) repaint.</summary>
		internal static void Set<T>(ref T field, T value, Chart chart) {
			field= value;
			chart?.Invalidate();
		}
	}

	/// <summary>A collection whose changes repaint the chart; attach tells an element its owner.</summary>
	public class ChartElementCollection<T> : Collection<T> {
		readonly Func<Chart> chart;
		readonly Action<T, int> attach;
		internal ChartElementCollection(Func<Chart> chart, Action<T, int> attach= null) {
			this.chart= chart;
			this.attach= attach;
		}
		protected override void InsertItem(int index, T item) {
			attach?.Invoke(item, Count);
			base.InsertItem(index, item);
			chart()?.Invalidate();
		}
		protected override void RemoveItem(int index) {
			base.RemoveItem(index);
			chart()?.Invalidate();
		}
		protected override void ClearItems() {
			base.ClearItems();
			chart()?.Invalidate();
		}
	}

	public class ChartAreaCollection : ChartElementCollection<ChartArea> {
		internal ChartAreaCollection(Chart c) : base(() => c, (a, n) => {
			a.Chart= c;
			if(string.IsNullOrEmpty(a.Name))
				a.Name= "ChartArea"+(n+1);
		}) { }
		public ChartArea this[string name] {
			get {
				foreach(ChartArea a in this)
					if(a.Name==name)
						return a;
				throw new ArgumentException("The chart has no area named '"+name+"'.");
			}
		}
	}

	public class SeriesCollection : ChartElementCollection<Series> {
		internal SeriesCollection(Chart c) : base(() => c, (s, n) => {
			s.Chart= c;
			if(string.IsNullOrEmpty(s.Name))
				s.Name= "Series"+(n+1);
		}) { }
		public Series this[string name] {
			get {
				foreach(Series s in this)
					if(s.Name==name)
						return s;
				throw new ArgumentException("The chart has no series named '"+name+"'.");
			}
		}
	}

	public class LegendCollection : ChartElementCollection<Legend> {
		internal LegendCollection(Chart c) : base(() => c, (l, n) => {
			l.Chart= c;
			if(string.IsNullOrEmpty(l.Name))
				l.Name= "Legend"+(n+1);
		}) { }
	}

	public class DataPointCollection : ChartElementCollection<DataPoint> {
		internal DataPointCollection(Series s) : base(() => s.Chart) { }
		public int AddXY(double xValue, double yValue) {
			Add(new DataPoint(xValue, yValue));
			return Count-1;
		}
	}

	public class CustomLabelsCollection : ChartElementCollection<CustomLabel> {
		internal CustomLabelsCollection(Axis axis) : base(() => axis.Area.Chart) { }
		public CustomLabel Add(double fromPosition, double toPosition, string text) {
			CustomLabel l= new CustomLabel { From= fromPosition, To= toPosition, Text= text };
			Add(l);
			return l;
		}
	}

	/// <summary>A label at the middle of From..To in axis positions (exponents on a log axis).</summary>
	public class CustomLabel {
		internal double From, To;
		internal string Text;
	}

	/// <summary>A rectangle in percent of the enclosing element; Auto lets the chart decide.</summary>
	public class ElementPosition {
		internal readonly bool Auto;
		internal readonly float X, Y, Width, Height;
		internal ElementPosition() { Auto= true; }
		public ElementPosition(float x, float y, float width, float height) {
			X= x;
			Y= y;
			Width= width;
			Height= height;
		}
		internal RectangleF In(RectangleF r) {
			return new RectangleF(r.X+X*r.Width/100, r.Y+Y*r.Height/100, Width*r.Width/100, Height*r.Height/100);
		}
	}

	public class Title { }

	public class ChartArea {
		internal Chart Chart;
		internal RectangleF Bounds, Plot;	// pixels, set by the last layout
		string name, alignWith;
		bool visible= true;
		ElementPosition position= new ElementPosition(), inner= new ElementPosition();
		AreaAlignmentStyles alignStyle;
		AreaAlignmentOrientations alignOrientation= AreaAlignmentOrientations.Vertical;

		public ChartArea() {
			AxisX= new Axis(this, AxisName.X);
			AxisY= new Axis(this, AxisName.Y);
			AxisY2= new Axis(this, AxisName.Y2);
		}
		public ChartArea(string name) : this() {
			this.name= name;
		}
		public string Name { get => name; set => Util.Set(ref name, value, Chart); }
		public Axis AxisX { get; }
		public Axis AxisY { get; }
		public Axis AxisY2 { get; }
		public bool Visible { get => visible; set => Util.Set(ref visible, value, Chart); }
		public ElementPosition Position { get => position; set => Util.Set(ref position, value ?? new ElementPosition(), Chart); }
		public ElementPosition InnerPlotPosition { get => inner; set => Util.Set(ref inner, value ?? new ElementPosition(), Chart); }
		public string AlignWithChartArea { get => alignWith; set => Util.Set(ref alignWith, value, Chart); }
		public AreaAlignmentStyles AlignmentStyle { get => alignStyle; set => Util.Set(ref alignStyle, value, Chart); }
		public AreaAlignmentOrientations AlignmentOrientation { get => alignOrientation; set => Util.Set(ref alignOrientation, value, Chart); }
	}

	public class Grid {
		public bool Enabled { get; set; }= true;
		public Color LineColor { get; set; }= Color.Black;
		public ChartDashStyle LineDashStyle { get; set; }
	}

	public class TickMark {
		public bool Enabled { get; set; }= true;
	}

	public class LabelStyle {
		public bool Enabled { get; set; }= true;
		public string Format { get; set; }= "";
	}

	public class Axis {
		internal readonly ChartArea Area;
		internal readonly AxisName Kind;
		double min= double.NaN, max= double.NaN, interval, logBase= 10;
		bool log;
		string title= "";
		int lineWidth= 1;
		AxisEnabled enabled;
		// Set by the layout: the shown range in axis positions (log of the value on a log axis), the
		// grid step, and whether the axis is drawn.
		internal double PMin= 0, PMax= 1, Step= 1;
		internal bool Shown;

		internal Axis(ChartArea area, AxisName kind) {
			Area= area;
			Kind= kind;
			CustomLabels= new CustomLabelsCollection(this);
		}
		Chart Chart => Area.Chart;

		/// <summary>NaN means automatic; reading an automatic limit gives the one last drawn.</summary>
		public double Minimum { get => double.IsNaN(min) ? FromPos(PMin) : min; set => Util.Set(ref min, value, Chart); }
		public double Maximum { get => double.IsNaN(max) ? FromPos(PMax) : max; set => Util.Set(ref max, value, Chart); }
		internal double SetMinimum => min;
		internal double SetMaximum => max;
		public double Interval { get => interval; set => Util.Set(ref interval, value, Chart); }
		public bool IsLogarithmic { get => log; set => Util.Set(ref log, value, Chart); }
		public double LogarithmBase { get => logBase; set => Util.Set(ref logBase, value, Chart); }
		public string Title { get => title; set => Util.Set(ref title, value ?? "", Chart); }
		public int LineWidth { get => lineWidth; set => Util.Set(ref lineWidth, value, Chart); }
		public AxisEnabled Enabled { get => enabled; set => Util.Set(ref enabled, value, Chart); }
		public IntervalAutoMode IntervalAutoMode { get; set; }
		public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
		public Grid MajorGrid { get; }= new Grid();
		public TickMark MajorTickMark { get; }= new TickMark();
		public LabelStyle LabelStyle { get; }= new LabelStyle();
		public CustomLabelsCollection CustomLabels { get; }

		/// <summary>Automatic limits are always rounded to whole grid steps here.</summary>
		public void RoundAxisValues() {
			Chart?.Invalidate();
		}

		public double PixelPositionToValue(double position) {
			RectangleF r= Area.Plot;
			double f= Kind==AxisName.X ? (position-r.Left)/r.Width : (r.Bottom-position)/r.Height;
			return FromPos(PMin+f*(PMax-PMin));
		}

		internal double Base => logBase>1 && !double.IsInfinity(logBase) ? logBase : 10;
		/// <summary>Axis position of a value: the value itself, or its logarithm (NaN if it has none).</summary>
		internal double ToPos(double v) => !log ? v : v>0 ? Math.Log(v, Base) : double.NaN;
		internal double FromPos(double p) => log ? Math.Pow(Base, p) : p;

		internal float PosToPixel(double p) {
			RectangleF r= Area.Plot;
			double f= (p-PMin)/(PMax-PMin);
			double px= Kind==AxisName.X ? r.Left+f*r.Width : r.Bottom-f*r.Height;
			// Far off-scale values are clamped so GDI+ still gets drawable coordinates.
			return double.IsNaN(px) ? 0 : (float)Math.Max(-1e5, Math.Min(1e5, px));
		}
	}

	public class Series {
		internal Chart Chart;
		string name, chartArea, legend, legendText;
		SeriesChartType type= SeriesChartType.Line;
		bool inLegend= true;
		ChartDashStyle dash;
		Color color;
		MarkerStyle marker;
		AxisType yAxis;

		public Series() {
			Points= new DataPointCollection(this);
		}
		public Series(string name) : this() {
			this.name= name;
		}
		public string Name { get => name; set => Util.Set(ref name, value, Chart); }
		public string ChartArea { get => chartArea; set => Util.Set(ref chartArea, value, Chart); }
		public string Legend { get => legend; set => Util.Set(ref legend, value, Chart); }
		/// <summary>Empty means the series name.</summary>
		public string LegendText { get => legendText; set => Util.Set(ref legendText, value, Chart); }
		public SeriesChartType ChartType { get => type; set => Util.Set(ref type, value, Chart); }
		public bool IsVisibleInLegend { get => inLegend; set => Util.Set(ref inLegend, value, Chart); }
		public ChartDashStyle BorderDashStyle { get => dash; set => Util.Set(ref dash, value, Chart); }
		/// <summary>Color.Empty takes a colour from the chart's palette.</summary>
		public Color Color { get => color; set => Util.Set(ref color, value, Chart); }
		public MarkerStyle MarkerStyle { get => marker; set => Util.Set(ref marker, value, Chart); }
		public AxisType YAxisType { get => yAxis; set => Util.Set(ref yAxis, value, Chart); }
		public ChartValueType XValueType { get; set; }
		/// <summary>Kept only; the stand-in shows no tool tips.</summary>
		public string ToolTip { get; set; }
		public DataPointCollection Points { get; }
	}

	public class DataPoint {
		internal readonly double YValue;
		internal MarkerStyle? Marker;
		public DataPoint(double xValue, double yValue) {
			XValue= xValue;
			YValue= yValue;
		}
		public double XValue { get; }
		/// <summary>Empty points are not drawn and break a line.</summary>
		public bool IsEmpty { get; set; }
		/// <summary>Unset (empty, 0, None) marker settings follow the series.</summary>
		public Color MarkerColor { get; set; }
		public int MarkerSize { get; set; }
		public MarkerStyle MarkerStyle { get => Marker ?? MarkerStyle.None; set => Marker= value; }
	}

	public class Legend {
		internal Chart Chart;
		string name;
		Docking docking= Docking.Right;
		LegendStyle style;
		StringAlignment alignment;
		bool enabled= true;

		public Legend() {
			CustomItems= new ChartElementCollection<LegendItem>(() => Chart);
		}
		public string Name { get => name; set => Util.Set(ref name, value, Chart); }
		public Docking Docking { get => docking; set => Util.Set(ref docking, value, Chart); }
		public LegendStyle LegendStyle { get => style; set => Util.Set(ref style, value, Chart); }
		public StringAlignment Alignment { get => alignment; set => Util.Set(ref alignment, value, Chart); }
		public bool Enabled { get => enabled; set => Util.Set(ref enabled, value, Chart); }
		/// <summary>Shown after the items of the series that use this legend.</summary>
		public ChartElementCollection<LegendItem> CustomItems { get; }
	}

	public class LegendItem {
		public string Name { get; set; }
		public Color Color { get; set; }
		public LegendImageStyle ImageStyle { get; set; }
		// Kept only: a Rectangle image shows no marker.
		public MarkerStyle MarkerStyle { get; set; }
		public Color MarkerColor { get; set; }
		public Color MarkerBorderColor { get; set; }
	}
}
