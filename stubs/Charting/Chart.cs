// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's assembly of that name is a
// skeleton, so lanleRa's charts run on this small implementation. The chart lays out its legends
// and areas, raises PrePaint, and draws grids, series and axes plainly with System.Drawing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting {
	public class ChartPaintEventArgs : EventArgs {
		internal ChartPaintEventArgs(object element, ChartGraphics graphics) {
			ChartElement= element;
			ChartGraphics= graphics;
		}
		/// <summary>The Chart, then each visible ChartArea before its grid and series.</summary>
		public object ChartElement { get; }
		public ChartGraphics ChartGraphics { get; }
	}

	/// <summary>Converts between axis values, percent of the chart, and pixels.</summary>
	public class ChartGraphics {
		readonly Chart chart;
		readonly SizeF size;
		internal ChartGraphics(Chart chart, Graphics g, SizeF size) {
			this.chart= chart;
			Graphics= g;
			this.size= size;
		}
		public Graphics Graphics { get; }

		/// <summary>Percent of the chart's width (X) or height (Y, Y2) at an axis position, which on a
		/// logarithmic axis is the logarithm of the value.</summary>
		public double GetPositionFromAxis(string chartAreaName, AxisName axis, double axisValue) {
			ChartArea a= chart.ChartAreas[chartAreaName];
			Axis ax= axis==AxisName.X ? a.AxisX : axis==AxisName.Y ? a.AxisY : a.AxisY2;
			float px= ax.PosToPixel(axisValue);
			return axis==AxisName.X ? px*100.0/size.Width : px*100.0/size.Height;
		}

		public PointF GetAbsolutePoint(PointF point) {
			return new PointF(point.X*size.Width/100, point.Y*size.Height/100);
		}
	}

	public class HitTestResult {
		public ChartElementType ChartElementType { get; internal set; }
		public ChartArea ChartArea { get; internal set; }
	}

	public class Chart : Control, ISupportInitialize {
		static readonly Color[] Palette = {
			Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Crimson, Color.MediumPurple,
			Color.Sienna, Color.HotPink, Color.Gray, Color.Olive, Color.Teal
		};
		const float Tick= 5;

		class Entry {
			public string Text;
			public Color Color;
			public Series Series;	// null for a custom item, drawn as a rectangle
			public RectangleF Box;
		}
		readonly List<Entry> legendEntries= new List<Entry>();

		public Chart() {
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.ResizeRedraw, true);
			BackColor= Color.White;
			ChartAreas= new ChartAreaCollection(this);
			Series= new SeriesCollection(this);
			Legends= new LegendCollection(this);
			Titles= new ChartElementCollection<Title>(() => this);
		}

		public ChartAreaCollection ChartAreas { get; }
		public SeriesCollection Series { get; }
		public LegendCollection Legends { get; }
		/// <summary>Titles are not drawn; the program only clears them.</summary>
		public ChartElementCollection<Title> Titles { get; }
		public event EventHandler<ChartPaintEventArgs> PrePaint;

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() {
			Invalidate();
		}

		/// <summary>
		/// HitTest only ever reports a plotting area. Any other requested element type, and any
		/// point outside every visible plot, comes back as Nothing, whereas the library also
		/// reports data points, axes, legend items and other elements. Where plots overlap, the
		/// last visible area in the collection wins.
		/// </summary>
		public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElement) {
			using(Bitmap b= new Bitmap(1, 1))
			using(Graphics g= Graphics.FromImage(b))
				Arrange(g, ClientSize);
			ChartArea hit= null;
			foreach(ChartArea a in ChartAreas)
				if(a.Visible && a.Plot.Width>0 && a.Plot.Height>0 && x>=a.Plot.Left && x<=a.Plot.Right && y>=a.Plot.Top && y<=a.Plot.Bottom)
					hit= a;
			if(requestedElement==null || requestedElement.Length==0)
				requestedElement= new[] { ChartElementType.PlottingArea };
			HitTestResult[] r= new HitTestResult[requestedElement.Length];
			for(int i= 0; i<r.Length; i++) {
				bool plot= requestedElement[i]==ChartElementType.PlottingArea && hit!=null;
				r[i]= new HitTestResult { ChartElementType= plot ? ChartElementType.PlottingArea : ChartElementType.Nothing, ChartArea= plot ? hit : null };
			}
			return r;
		}

		/// <summary>Saves the chart as drawn on screen. Only PNG is written; EMF is not available.</summary>
		public void SaveImage(string imageFileName, ChartImageFormat format) {
			if(format!=ChartImageFormat.Png)
				throw new NotSupportedException("Only PNG images can be saved in this version.");
			Size s= new Size(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			using(Bitmap b= new Bitmap(s.Width, s.Height)) {
				using(Graphics g= Graphics.FromImage(b))
					Render(g, s);
				b.Save(imageFileName, ImageFormat.Png);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			Render(e.Graphics, ClientSize);
			base.OnPaint(e);
		}

		Color ColorOf(Series s) {
			return !s.Color.IsEmpty ? s.Color : Palette[Math.Max(0, Series.IndexOf(s))%Palette.Length];
		}

		ChartArea AreaOf(Series s) {
			foreach(ChartArea a in ChartAreas)
				if(a.Name==s.ChartArea)
					return a;
			return ChartAreas.Count>0 ? ChartAreas[0] : null;
		}

		Legend LegendOf(Series s) {
			foreach(Legend l in Legends)
				if(l.Name==s.Legend)
					return l;
			return Legends.Count>0 ? Legends[0] : null;
		}

		#region Layout
		/// <summary>Places legends, areas, plots and axis scales for a chart of the given size.</summary>
		void Arrange(Graphics g, Size size) {
			RectangleF rest= new RectangleF(0, 0, size.Width, size.Height);
			legendEntries.Clear();
			foreach(Legend l in Legends)
				if(l.Enabled)
					rest= ArrangeLegend(g, l, rest);

			List<ChartArea> auto= new List<ChartArea>();
			foreach(ChartArea a in ChartAreas)
				if(a.Visible) {
					if(a.Position.Auto)
						auto.Add(a);
					else
						a.Bounds= a.Position.In(new RectangleF(0, 0, size.Width, size.Height));
				}
			// Areas without a position share what the legends leave, in floor(√n) columns filled
			// from the top down (one above the other for up to three).
			int columns= Math.Max(1, (int)Math.Sqrt(auto.Count)), rows= (auto.Count+columns-1)/columns;
			for(int i= 0; i<auto.Count; i++)
				auto[i].Bounds= new RectangleF(rest.X+i/rows*rest.Width/columns, rest.Y+i%rows*rest.Height/rows, rest.Width/columns, rest.Height/rows);
			foreach(ChartArea a in ChartAreas)
				if(a.Visible)
					ArrangeArea(g, a);

			// Areas aligned with another one (vertical orientation) share its plot's left and right.
			foreach(ChartArea target in ChartAreas) {
				if(!target.Visible)
					continue;
				List<ChartArea> group= new List<ChartArea> { target };
				foreach(ChartArea a in ChartAreas)
					if(a.Visible && a!=target && a.AlignWithChartArea==target.Name
						&& (a.AlignmentStyle&AreaAlignmentStyles.PlotPosition)!=0 && (a.AlignmentOrientation&AreaAlignmentOrientations.Vertical)!=0)
						group.Add(a);
				if(group.Count<2)
					continue;
				float left= float.MinValue, right= float.MaxValue;
				foreach(ChartArea a in group) {
					left= Math.Max(left, a.Plot.Left);
					right= Math.Min(right, a.Plot.Right);
				}
				if(right>left)
					foreach(ChartArea a in group)
						a.Plot= new RectangleF(left, a.Plot.Y, right-left, a.Plot.Height);
			}
		}

		RectangleF ArrangeLegend(Graphics g, Legend l, RectangleF rest) {
			List<Entry> items= new List<Entry>();
			foreach(Series s in Series)
				if(s.IsVisibleInLegend && LegendOf(s)==l)
					items.Add(new Entry { Text= string.IsNullOrEmpty(s.LegendText) ? s.Name : s.LegendText, Color= ColorOf(s), Series= s });
			foreach(LegendItem li in l.CustomItems)
				items.Add(new Entry { Text= li.Name ?? "", Color= li.Color.IsEmpty ? Color.Gray : li.Color });
			if(items.Count==0)
				return rest;

			float h= Font.Height+4;
			float[] w= new float[items.Count];
			for(int i= 0; i<items.Count; i++)
				w[i]= 26+g.MeasureString(items[i].Text, Font).Width+8;
			// Only Docking decides the arrangement here: LegendStyle is never read, unlike the
			// library, where Row and Table change how the items are laid out.
			if(l.Docking==Docking.Right) {
				// One item per line.
				float width= 0;
				foreach(float x in w)
					width= Math.Max(width, x);
				width= Math.Min(width, rest.Width/2);
				float height= items.Count*h;
				float left= rest.Right-width;
				float top= Align(l.Alignment, rest.Top, rest.Height, height);
				for(int i= 0; i<items.Count; i++)
					items[i].Box= new RectangleF(left, top+i*h, width, h);
				rest= Shrink(rest, l.Docking, width);
			} else {
				// Items flow in rows, each row aligned as the legend says.
				List<List<int>> rows= new List<List<int>> { new List<int>() };
				float used= 0;
				for(int i= 0; i<items.Count; i++) {
					if(rows[rows.Count-1].Count>0 && used+w[i]>rest.Width-8) {
						rows.Add(new List<int>());
						used= 0;
					}
					rows[rows.Count-1].Add(i);
					used+= w[i];
				}
				float height= rows.Count*h;
				float top= rest.Bottom-height-2;
				for(int r= 0; r<rows.Count; r++) {
					float rowWidth= 0;
					foreach(int i in rows[r])
						rowWidth+= w[i];
					float x= Align(l.Alignment, rest.Left, rest.Width, rowWidth);
					foreach(int i in rows[r]) {
						items[i].Box= new RectangleF(x, top+r*h, w[i], h);
						x+= w[i];
					}
				}
				rest= Shrink(rest, l.Docking, height+4);
			}
			legendEntries.AddRange(items);
			return rest;
		}

		static float Align(StringAlignment a, float start, float space, float length) {
			return a==StringAlignment.Near ? start : a==StringAlignment.Center ? start+(space-length)/2 : start+space-length;
		}

		static RectangleF Shrink(RectangleF r, Docking d, float by) {
			by= Math.Min(by, d==Docking.Right ? r.Width : r.Height);
			switch(d) {
			case Docking.Bottom: return new RectangleF(r.X, r.Y, r.Width, r.Height-by);
			default: return new RectangleF(r.X, r.Y, r.Width-by, r.Height);
			}
		}

		List<Series> SeriesIn(ChartArea a) {
			List<Series> list= new List<Series>();
			foreach(Series s in Series)
				if(AreaOf(s)==a)
					list.Add(s);
			return list;
		}

		void ArrangeArea(Graphics g, ChartArea a) {
			List<Series> series= SeriesIn(a);
			bool primary= false, secondary= false;
			foreach(Series s in series) {
				if(s.YAxisType==AxisType.Secondary)
					secondary= true;
				else
					primary= true;
			}
			a.AxisX.Shown= a.AxisX.Enabled!=AxisEnabled.False;
			a.AxisY.Shown= a.AxisY.Enabled==AxisEnabled.True || (a.AxisY.Enabled==AxisEnabled.Auto && (primary || !secondary));
			a.AxisY2.Shown= a.AxisY2.Enabled==AxisEnabled.True || (a.AxisY2.Enabled==AxisEnabled.Auto && secondary);

			RectangleF b= a.Bounds;
			float fh= Font.Height;
			// First scale with a guessed plot size to size the labels, then again for the real plot.
			RectangleF plot= RectangleF.Inflate(b, -b.Width*0.08f, -b.Height*0.1f);
			for(int pass= 0; pass<2; pass++) {
				Scale(a.AxisX, series, plot.Width);
				Scale(a.AxisY, series, plot.Height);
				Scale(a.AxisY2, series, plot.Height);
				if(pass==1)
					break;
				if(!a.InnerPlotPosition.Auto) {
					plot= a.InnerPlotPosition.In(b);
					continue;
				}
				// The first and last X labels stick out half their width past the plot.
				List<KeyValuePair<double, string>> xl= a.AxisX.Shown && a.AxisX.LabelStyle.Enabled ? Labels(a.AxisX) : new List<KeyValuePair<double, string>>();
				float left= Math.Max(SideWidth(g, a.AxisY), xl.Count>0 ? g.MeasureString(xl[0].Value, Font).Width/2+2 : 0);
				float right= Math.Max(SideWidth(g, a.AxisY2), xl.Count>0 ? g.MeasureString(xl[xl.Count-1].Value, Font).Width/2+4 : 10);
				float bottom= !a.AxisX.Shown ? 8 : Tick+2+(a.AxisX.LabelStyle.Enabled ? fh+2 : 0)+(a.AxisX.Title.Length>0 ? fh+2 : 0);
				float top= fh/2+4;
				plot= new RectangleF(b.Left+left, b.Top+top, Math.Max(0, b.Width-left-right), Math.Max(0, b.Height-top-bottom));
			}
			a.Plot= plot;
		}

		/// <summary>Room beside the plot for a Y axis's ticks, labels and title (a little if hidden).</summary>
		float SideWidth(Graphics g, Axis ax) {
			if(!ax.Shown)
				return ax.Kind==AxisName.Y ? 10 : 0;
			float w= 0;
			if(ax.LabelStyle.Enabled)
				foreach(KeyValuePair<double, string> l in Labels(ax))
					w= Math.Max(w, g.MeasureString(l.Value, Font).Width);
			return Tick+2+w+2+(ax.Title.Length>0 ? Font.Height+4 : 0);
		}

		/// <summary>Sets an axis's shown range and grid step from its limits, or from the data of the
		/// series on it where a limit is automatic (NaN). Works in axis positions.</summary>
		void Scale(Axis ax, List<Series> series, float length) {
			double lo= double.PositiveInfinity, hi= double.NegativeInfinity;
			foreach(Series s in series) {
				if(ax.Kind!=AxisName.X && (s.YAxisType==AxisType.Secondary)!=(ax.Kind==AxisName.Y2))
					continue;
				foreach(DataPoint p in s.Points) {
					if(p.IsEmpty)
						continue;
					double v= ax.ToPos(ax.Kind==AxisName.X ? p.XValue : p.YValue);
					if(double.IsNaN(v) || double.IsInfinity(v))
						continue;
					lo= Math.Min(lo, v);
					hi= Math.Max(hi, v);
				}
			}
			double setA= ax.ToPos(ax.SetMinimum), setZ= ax.ToPos(ax.SetMaximum);
			bool autoA= double.IsNaN(setA) || double.IsInfinity(setA), autoZ= double.IsNaN(setZ) || double.IsInfinity(setZ);
			double span= ax.IsLogarithmic ? 1 : 100;
			double a= autoA ? lo : setA, z= autoZ ? hi : setZ;
			if(double.IsInfinity(a))
				a= double.IsInfinity(z) ? 0 : z-span;
			if(double.IsInfinity(z))
				z= a+span;
			if(a>=z) {
				double pad= ax.IsLogarithmic || a==0 ? 1 : Math.Abs(a)*0.1;
				if(autoA)
					a= z-pad;
				else if(autoZ)
					z= a+pad;
				if(a>=z)
					z= a+pad;
			}

			double step= ax.Interval;
			int count= ax.IntervalAutoMode==IntervalAutoMode.VariableCount ? Math.Max(2, (int)(length/(ax.Kind==AxisName.X ? 90 : 40))) : 5;
			if(!(step>0) || double.IsInfinity(step) || (z-a)/step>500)
				step= ax.IsLogarithmic ? Math.Max(1, Math.Ceiling((z-a)/count)) : Nice((z-a)/count);
			if(autoA)
				a= Math.Floor(a/step)*step;
			if(autoZ)
				z= Math.Ceiling(z/step)*step;
			ax.PMin= a;
			ax.PMax= z;
			ax.Step= step;
		}

		static double Nice(double x) {
			double p= Math.Pow(10, Math.Floor(Math.Log10(x)));
			double m= x/p;
			return (m<=1 ? 1 : m<=2 ? 2 : m<=5 ? 5 : 10)*p;
		}

		/// <summary>Grid positions from the axis minimum's first whole step to its maximum.</summary>
		static List<double> Ticks(Axis ax) {
			List<double> t= new List<double>();
			double eps= ax.Step*1e-9;
			for(double k= Math.Ceiling((ax.PMin-eps)/ax.Step); k*ax.Step<=ax.PMax+eps && t.Count<1000; k++)
				t.Add(Math.Abs(k*ax.Step)<eps ? 0 : k*ax.Step);
			return t;
		}

		/// <summary>Axis positions and texts of the labels: the custom labels inside the range if there
		/// are any, otherwise the grid values in the label format.</summary>
		static List<KeyValuePair<double, string>> Labels(Axis ax) {
			List<KeyValuePair<double, string>> list= new List<KeyValuePair<double, string>>();
			double eps= (ax.PMax-ax.PMin)*1e-9;
			if(ax.CustomLabels.Count>0) {
				foreach(CustomLabel c in ax.CustomLabels) {
					double m= (c.From+c.To)/2;
					if(m>=ax.PMin-eps && m<=ax.PMax+eps)
						list.Add(new KeyValuePair<double, string>(m, c.Text ?? ""));
				}
				return list;
			}
			string format= string.IsNullOrEmpty(ax.LabelStyle.Format) ? "G10" : ax.LabelStyle.Format;
			foreach(double t in Ticks(ax)) {
				string text;
				try {
					text= ax.FromPos(t).ToString(format, CultureInfo.CurrentCulture);
				} catch(FormatException) {
					text= ax.FromPos(t).ToString("G10", CultureInfo.CurrentCulture);
				}
				list.Add(new KeyValuePair<double, string>(t, text));
			}
			return list;
		}
		#endregion

		#region Drawing
		void Render(Graphics g, Size size) {
			using(SolidBrush bg= new SolidBrush(BackColor.A==0 ? Color.White : BackColor))
				g.FillRectangle(bg, 0, 0, size.Width, size.Height);
			if(size.Width<2 || size.Height<2)
				return;
			Arrange(g, size);
			ChartGraphics cg= new ChartGraphics(this, g, size);
			PrePaint?.Invoke(this, new ChartPaintEventArgs(this, cg));
			foreach(ChartArea a in ChartAreas) {
				if(!a.Visible)
					continue;
				PrePaint?.Invoke(this, new ChartPaintEventArgs(a, cg));
				GraphicsState state= g.Save();
				g.SmoothingMode= SmoothingMode.None;
				DrawGrid(g, a.AxisX);
				DrawGrid(g, a.AxisY);
				DrawGrid(g, a.AxisY2);
				if(a.Plot.Width>0 && a.Plot.Height>0) {
					g.SetClip(RectangleF.Inflate(a.Plot, 1, 1));
					g.SmoothingMode= SmoothingMode.AntiAlias;
					foreach(Series s in SeriesIn(a))
						DrawSeries(g, a, s);
					g.ResetClip();
				}
				g.SmoothingMode= SmoothingMode.None;
				DrawAxis(g, a.AxisX);
				DrawAxis(g, a.AxisY);
				DrawAxis(g, a.AxisY2);
				g.Restore(state);
			}
			DrawLegends(g);
		}

		static void DrawGrid(Graphics g, Axis ax) {
			if(!ax.Shown || !ax.MajorGrid.Enabled)
				return;
			RectangleF r= ax.Area.Plot;
			using(Pen pen= new Pen(ax.MajorGrid.LineColor)) {
				if(ax.MajorGrid.LineDashStyle==ChartDashStyle.Dot)
					pen.DashStyle= DashStyle.Dot;
				foreach(double t in Ticks(ax)) {
					float p= ax.PosToPixel(t);
					if(ax.Kind==AxisName.X)
						g.DrawLine(pen, p, r.Top, p, r.Bottom);
					else
						g.DrawLine(pen, r.Left, p, r.Right, p);
				}
			}
		}

		void DrawAxis(Graphics g, Axis ax) {
			if(!ax.Shown)
				return;
			RectangleF r= ax.Area.Plot;
			bool x= ax.Kind==AxisName.X, y2= ax.Kind==AxisName.Y2;
			float at= x ? r.Bottom : y2 ? r.Right : r.Left;
			float dir= x || y2 ? 1 : -1;	// outwards
			using(Pen pen= new Pen(Color.Black, Math.Max(1, ax.LineWidth))) {
				if(ax.LineWidth>0) {
					if(x)
						g.DrawLine(pen, r.Left, at, r.Right, at);
					else
						g.DrawLine(pen, at, r.Top, at, r.Bottom);
				}
				if(ax.MajorTickMark.Enabled)
					foreach(double t in Ticks(ax)) {
						float p= ax.PosToPixel(t);
						if(x)
							g.DrawLine(pen, p, at, p, at+Tick);
						else
							g.DrawLine(pen, at, p, at+dir*Tick, p);
					}
			}

			float fh= Font.Height;
			float labelsEnd= at+dir*(Tick+2);	// the outer edge of the labels
			if(ax.LabelStyle.Enabled) {
				float last= float.NaN;	// skip a label that would overlap the previous one
				foreach(KeyValuePair<double, string> l in Labels(ax)) {
					float p= ax.PosToPixel(l.Key);
					SizeF s= g.MeasureString(l.Value, Font);
					float extent= x ? s.Width+4 : fh;
					if(!float.IsNaN(last) && Math.Abs(p-last)<extent)
						continue;
					last= p;
					if(x) {
						g.DrawString(l.Value, Font, Brushes.Black, p-s.Width/2, at+Tick+1);
						labelsEnd= Math.Max(labelsEnd, at+Tick+2+s.Height);
					} else {
						float left= y2 ? at+Tick+2 : at-Tick-2-s.Width;
						g.DrawString(l.Value, Font, Brushes.Black, left, p-s.Height/2);
						labelsEnd= y2 ? Math.Max(labelsEnd, left+s.Width) : Math.Min(labelsEnd, left);
					}
				}
			}
			if(ax.Title.Length==0)
				return;
			using(StringFormat f= new StringFormat { Alignment= StringAlignment.Center, LineAlignment= StringAlignment.Near, Trimming= StringTrimming.EllipsisCharacter, FormatFlags= StringFormatFlags.NoWrap }) {
				if(x) {
					g.DrawString(ax.Title, Font, Brushes.Black, new RectangleF(r.Left, labelsEnd+1, r.Width, fh+2), f);
					return;
				}
				// A Y title reads upwards on the left, downwards on the right.
				GraphicsState state= g.Save();
				// Rotated, the text box lies right of its origin on the left side, left of it on the right.
				g.TranslateTransform(y2 ? labelsEnd+fh+4 : labelsEnd-fh-4, r.Top+r.Height/2);
				g.RotateTransform(y2 ? 90 : -90);
				g.DrawString(ax.Title, Font, Brushes.Black, new RectangleF(-r.Height/2, 0, r.Height, fh+2), f);
				g.Restore(state);
			}
		}

		void DrawSeries(Graphics g, ChartArea a, Series s) {
			Axis xa= a.AxisX, ya= s.YAxisType==AxisType.Secondary ? a.AxisY2 : a.AxisY;
			Color c= ColorOf(s);
			bool line= s.ChartType==SeriesChartType.Line || s.ChartType==SeriesChartType.FastLine;
			List<PointF> run= new List<PointF>();
			using(Pen pen= new Pen(c, 1)) {
				if(s.BorderDashStyle==ChartDashStyle.Dot)
					pen.DashStyle= DashStyle.Dot;
				// Empty points and values the axes cannot show break the line.
				for(int i= 0; i<=s.Points.Count; i++) {
					DataPoint p= i<s.Points.Count ? s.Points[i] : null;
					double px= p==null ? double.NaN : xa.ToPos(p.XValue), py= p==null ? double.NaN : ya.ToPos(p.YValue);
					if(p!=null && !p.IsEmpty && !double.IsNaN(px) && !double.IsInfinity(px) && !double.IsNaN(py) && !double.IsInfinity(py)) {
						run.Add(new PointF(xa.PosToPixel(px), ya.PosToPixel(py)));
						continue;
					}
					if(line && run.Count>1)
						g.DrawLines(pen, run.ToArray());
					run.Clear();
				}
			}
			foreach(DataPoint p in s.Points) {
				MarkerStyle m= p.Marker ?? s.MarkerStyle;
				if(p.IsEmpty || (line && m==MarkerStyle.None))
					continue;
				double px= xa.ToPos(p.XValue), py= ya.ToPos(p.YValue);
				if(double.IsNaN(px) || double.IsInfinity(px) || double.IsNaN(py) || double.IsInfinity(py))
					continue;
				DrawMarker(g, m, new PointF(xa.PosToPixel(px), ya.PosToPixel(py)), p.MarkerSize>0 ? p.MarkerSize : 5, p.MarkerColor.IsEmpty ? c : p.MarkerColor);
			}
		}

		/// <summary>A marker of the given size centred on a point; a point chart without a marker style
		/// gets a small dot.</summary>
		static void DrawMarker(Graphics g, MarkerStyle m, PointF p, float size, Color c) {
			float h= size/2;
			switch(m) {
			case MarkerStyle.Cross:
				using(Pen pen= new Pen(c, Math.Max(1.5f, size/4))) {
					g.DrawLine(pen, p.X-h, p.Y, p.X+h, p.Y);
					g.DrawLine(pen, p.X, p.Y-h, p.X, p.Y+h);
				}
				break;
			case MarkerStyle.Triangle:
				using(SolidBrush b= new SolidBrush(c))
					g.FillPolygon(b, new[] { new PointF(p.X, p.Y-h), new PointF(p.X+h, p.Y+h), new PointF(p.X-h, p.Y+h) });
				break;
			default:
				using(SolidBrush b= new SolidBrush(c))
					g.FillEllipse(b, p.X-h, p.Y-h, size, size);
				break;
			}
		}

		void DrawLegends(Graphics g) {
			g.SmoothingMode= SmoothingMode.AntiAlias;
			foreach(Entry e in legendEntries) {
				RectangleF b= e.Box;
				float mid= b.Top+b.Height/2;
				if(e.Series==null) {
					using(SolidBrush br= new SolidBrush(e.Color))
						g.FillRectangle(br, b.Left+4, mid-4, 18, 8);
				} else {
					Series s= e.Series;
					bool line= s.ChartType==SeriesChartType.Line || s.ChartType==SeriesChartType.FastLine;
					if(line)
						using(Pen pen= new Pen(e.Color, 2)) {
							if(s.BorderDashStyle==ChartDashStyle.Dot)
								pen.DashStyle= DashStyle.Dot;
							g.DrawLine(pen, b.Left+4, mid, b.Left+22, mid);
						}
					if(!line || s.MarkerStyle!=MarkerStyle.None)
						DrawMarker(g, s.MarkerStyle, new PointF(b.Left+13, mid), 7, e.Color);
				}
				g.DrawString(e.Text, Font, Brushes.Black, b.Left+26, mid-Font.Height/2f);
			}
		}
		#endregion
	}
}
