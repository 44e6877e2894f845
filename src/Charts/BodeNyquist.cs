/*
 * Draws impedance sweeps for one well into a shared chart: a Bode area (magnitude on the left
 * axis, phase on the right) and a Nyquist area aligned vertically under it. Each instance adds its
 * own two areas and seven series, all named with the well number as a suffix, so several instances
 * can live on the same Chart. FillChart clears and refills the measured series, calls ChartModel
 * for the fitted curves and then sets every axis range. ShowPlots sets the flag ChartModel reads,
 * so it must run before FillChart for fit curves to appear. A PrePaint handler shades the
 * frequency bands outside the analysis range.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace lanleRa.Charts {
	class BodeNyquist {
		private Chart chart1;
		private ChartArea BodeArea;
		private ChartArea NyquistArea;
		/// <summary>
		/// Set only by ShowPlots and read by ChartModel, so changing it takes effect at the next
		/// FillChart.
		/// </summary>
		private bool ShowFit;
		/// <summary>
		/// Suffix of every area and series name this instance looks up; a negative value leaves the
		/// well number out of the axis titles.
		/// </summary>
		readonly int WellNum;

		public BodeNyquist(Chart chart, int wellNum, bool firstChart) {
			chart1= chart;
			WellNum= wellNum;
			// Passing true clears the chart's existing areas, series and titles, so only the first
			// instance on a chart should do so.
			SetupChart(firstChart);
		}

		public void SetupChart(bool firstChart) {
			chart1.BackColor= Colors.ChartWindowBg;

			// Titles show the well number one-based, e.g. WellNum 0 gives "Magnitude1 Ω".
			string well= WellNum>=0?(WellNum+1).ToString(CultureInfo.InvariantCulture):"";

			BodeArea= new ChartArea("Bode"+WellNum);
			BodeArea.AxisX.MajorGrid.LineColor= Color.Silver;
			BodeArea.AxisX.Minimum= 0.1;
			BodeArea.AxisX.Maximum= 10000;
			BodeArea.AxisX.LabelAutoFitStyle= LabelAutoFitStyles.None;
			BodeArea.AxisX.MajorGrid.Enabled= Doc.Settings.BodeGridLinesX;

			BodeArea.AxisY.MajorGrid.LineColor= Color.Silver;
			BodeArea.AxisY.Title= "Magnitude"+well+" Ω";
			BodeArea.AxisY.LabelAutoFitStyle= LabelAutoFitStyles.None;
			BodeArea.AxisY.IntervalAutoMode= IntervalAutoMode.VariableCount;
			BodeArea.AxisY.MajorGrid.Enabled= Doc.Settings.BodeGridLinesY1;

			BodeArea.AxisY2.Interval= 15;
			BodeArea.AxisY2.MajorGrid.LineColor= Color.LightGray;
			BodeArea.AxisY2.MajorGrid.LineDashStyle= ChartDashStyle.Dot;
			BodeArea.AxisY2.Title= "Phase"+well+" °";
			BodeArea.AxisY2.LabelAutoFitStyle= LabelAutoFitStyles.None;
			BodeArea.AxisY2.IntervalAutoMode= IntervalAutoMode.VariableCount;
			BodeArea.AxisY2.MajorGrid.Enabled= Doc.Settings.BodeGridLinesY2;

			NyquistArea= new ChartArea("Nyquist"+WellNum);
			NyquistArea.AlignmentStyle= AreaAlignmentStyles.PlotPosition;
			NyquistArea.AlignWithChartArea= "Bode"+WellNum;

			NyquistArea.AxisX.MajorGrid.LineColor= Color.Silver;
			NyquistArea.AxisY.MajorGrid.LineColor= Color.Silver;
			NyquistArea.AxisY.Title= "Imaginary"+(Doc.Settings.NyquistLogarithmic?" Ω":" kΩ");
			NyquistArea.AxisX.MajorGrid.Enabled= Doc.Settings.NyquistGridLines;
			NyquistArea.AxisY.MajorGrid.Enabled= Doc.Settings.NyquistGridLines;

			// Clearing happens after the new areas are built but before they are added, so a first
			// chart replaces whatever the control held before.
			if(firstChart)
				chart1.ChartAreas.Clear();
			chart1.ChartAreas.Add(BodeArea);
			chart1.ChartAreas.Add(NyquistArea);

			Series M= new Series() {
				ChartArea= "Bode"+WellNum,
				ChartType= SeriesChartType.Line,
				IsVisibleInLegend= false,
				BorderDashStyle= Doc.Settings.BodePointsAndLines ? ChartDashStyle.Solid : ChartDashStyle.Dot,
				Color= Doc.Settings.BodePointsAndLines ? Color.Blue : Color.RoyalBlue,
				Name= "Fit |Z|"+WellNum
			};
			Series Z = new Series() {
				ChartArea= "Bode"+WellNum,
				ChartType= Doc.Settings.BodePointsAndLines ? SeriesChartType.FastPoint : SeriesChartType.FastLine,
				MarkerStyle= Doc.Settings.BodePointsAndLines ? MarkerStyle.Cross : MarkerStyle.None,
				IsVisibleInLegend= false,
				Name= "|Z|"+WellNum,
				Color= Color.Blue
			};
			Series θfit= new Series() {
				ChartArea= "Bode"+WellNum,
				ChartType= SeriesChartType.FastLine,
				IsVisibleInLegend= false,
				Color= Doc.Settings.BodePointsAndLines ? Color.Red : Color.DarkGreen,
				BorderDashStyle= Doc.Settings.BodePointsAndLines ? ChartDashStyle.Solid : ChartDashStyle.Dot,
				Name= "Fit θ"+WellNum,
				YAxisType= AxisType.Secondary
			};
			Series θ= new Series() {
				ChartArea= "Bode"+WellNum,
				ChartType= Doc.Settings.BodePointsAndLines ? SeriesChartType.FastPoint : SeriesChartType.FastLine,
				MarkerStyle= Doc.Settings.BodePointsAndLines ? MarkerStyle.Cross : MarkerStyle.None,
				Color= Color.Red,
				IsVisibleInLegend= false,
				Name= "θ"+WellNum,
				YAxisType= AxisType.Secondary
			};
			Series NyquistFit= new Series() {
				ChartArea= "Nyquist"+WellNum,
				ChartType= SeriesChartType.FastLine,
				BorderDashStyle= Doc.Settings.NyquistPointsAndLines ? ChartDashStyle.Solid : ChartDashStyle.Dot,
				IsVisibleInLegend= false,
				Color= Doc.Settings.NyquistPointsAndLines ? Color.Blue : Color.RoyalBlue,
				Name= "FitRealImag"+WellNum,
			};
			Series Nyquist= new Series() {
				ChartArea= "Nyquist"+WellNum,
				ChartType= Doc.Settings.NyquistPointsAndLines ? SeriesChartType.FastPoint : SeriesChartType.FastLine,
				MarkerStyle= Doc.Settings.NyquistPointsAndLines ? MarkerStyle.Cross : MarkerStyle.None,
				IsVisibleInLegend= false,
				Color= Color.Blue,
				Name= "RealImag"+WellNum
			};
			Series NyquistIgnored= new Series() {
				ChartArea= "Nyquist"+WellNum,
				ChartType= SeriesChartType.FastPoint,
				MarkerStyle= MarkerStyle.Cross,
				IsVisibleInLegend= false,
				Color= Color.Gray,
				Name= "RealImagIgnored"+WellNum
			};
			if(firstChart)
				chart1.Series.Clear();
			foreach(Series s in new Series[] {
				M, Z, θfit, θ, NyquistFit, Nyquist, NyquistIgnored })
				chart1.Series.Add(s);

			// These points are removed again when FillChart clears RealImag and ChartModel clears
			// FitRealImag.
			NyquistFit.Points.Add(new DataPoint(1000, 1000));
			Nyquist.Points.Add(new DataPoint(1000, 1000));

			NyquistArea.AxisX.IsLogarithmic= Doc.Settings.NyquistLogarithmic;
			NyquistArea.AxisX.LogarithmBase= 10;
			NyquistArea.AxisY.IsLogarithmic= Doc.Settings.NyquistLogarithmic;
			NyquistArea.AxisY.LogarithmBase= 10;
			// Alignment is set again here by the area's actual name, with vertical orientation, so
			// the Nyquist plot shares the Bode plot's horizontal plot position.
			NyquistArea.AlignWithChartArea= BodeArea.Name;
			NyquistArea.AlignmentOrientation= AreaAlignmentOrientations.Vertical;
			NyquistArea.AlignmentStyle= AreaAlignmentStyles.PlotPosition;

			// The handler is attached on every call, so each SetupChart call adds one more
			// subscription.
			chart1.PrePaint+= BodeChartPrePaint;
			if(Doc.Settings.NyquistLogarithmic) {
				Helper.SIAxis(NyquistArea.AxisX);
				Helper.SIAxis(NyquistArea.AxisY);
			}
			Helper.SIAxis(BodeArea.AxisY);

			if(firstChart)
				chart1.Titles.Clear();
		}

		/// <summary>
		/// Turns an axis value pair on this well's Bode area (X on the frequency axis, Y on the
		/// phase axis) into absolute pixels for drawing; callers pass X as log10 of the frequency
		/// to match the logarithmic frequency axis.
		/// </summary>
		private PointF ChartPosToPixels(PointF position, ChartPaintEventArgs e) {
			position.X= (float)e.ChartGraphics.GetPositionFromAxis("Bode"+WellNum, AxisName.X, position.X);
			position.Y= (float)e.ChartGraphics.GetPositionFromAxis("Bode"+WellNum, AxisName.Y2, position.Y);
			position= e.ChartGraphics.GetAbsolutePoint(position);
			return position;
		}

		/// <summary>
		/// Runs for every chart element being painted; only this well's Bode area is shaded, and
		/// nothing happens when neither analysis limit is on.
		/// </summary>
		void BodeChartPrePaint(object sender, ChartPaintEventArgs e) {
			if(!Doc.Settings.AnalyseMin && !Doc.Settings.AnalyseMax)
				return;
			ChartArea a= e.ChartElement as ChartArea;
			if(a==null)
				return;
			if(a.Name!="Bode"+WellNum)
				return;
			Axis x= a.AxisX;
			Axis y2= a.AxisY2;
			Color c= Color.FromArgb(240, 240, 240);

			if(Doc.Settings.AnalyseMin) {
				double fMin= Doc.Settings.AnalyseFMin;
				// Shades from the left edge of the frequency axis up to AnalyseFMin, over the full
				// phase-axis height; with axis minimum 0.1 Hz and fMin 1 Hz the band spans log
				// values -1 to 0.
				PointF tl= ChartPosToPixels(new PointF((float)Math.Log(x.Minimum, 10), (float)y2.Maximum), e);
				PointF br= ChartPosToPixels(new PointF((float)Math.Log(fMin, 10), (float)y2.Minimum), e);
				using(SolidBrush b= new SolidBrush(c))
					e.ChartGraphics.Graphics.FillRectangle(b, tl.X, tl.Y, br.X-tl.X, br.Y-tl.Y);
			}
			if(Doc.Settings.AnalyseMax) {
				double fMax= Doc.Settings.AnalyseFMax;
				// Same band on the right, from AnalyseFMax to the right edge of the axis.
				PointF tl= ChartPosToPixels(new PointF((float)Math.Log(fMax, 10), (float)y2.Maximum), e);
				PointF br= ChartPosToPixels(new PointF((float)Math.Log(x.Maximum, 10), (float)y2.Minimum), e);
				using(SolidBrush b= new SolidBrush(c))
					e.ChartGraphics.Graphics.FillRectangle(b, tl.X, tl.Y, br.X-tl.X, br.Y-tl.Y);
			}
		}

		public void FillChart(Sweep sweep, Sweep.Well well) {
			// Only the measured series are cleared here; the fit series are cleared by ChartModel.
			chart1.Series["|Z|"+WellNum].Points.Clear();
			chart1.Series["θ"+WellNum].Points.Clear();
			chart1.Series["RealImag"+WellNum].Points.Clear();
			chart1.Series["RealImagIgnored"+WellNum].Points.Clear();

			MinMax phase= new MinMax(0, 90);
			MinMax mag= new MinMax(1000.0, 1000000.0);
			MinMax re= new MinMax();
			MinMax im= new MinMax();
			MinMax measF= new MinMax();

			if(well!=null) {
				foreach(Model.TPDataPoint d in well.Readings) {
					if(d.Measured!=null) {
						chart1.Series["θ"+WellNum].Points.Add(new DataPoint(d.F, d.Measured.PhaseDeg) {
							IsEmpty= false
						});
						// A magnitude of zero or below is kept as an empty point at 1000, so the
						// frequency slot stays but nothing is drawn.
						chart1.Series["|Z|"+WellNum].Points.Add(new DataPoint(d.F, d.Measured.Z<=0.0? 1000.0: d.Measured.Z) { IsEmpty= d.Measured.Z<=0.0 });
						measF.Value(d.F);
						phase.Value(d.Measured.PhaseDeg);
						mag.Value(d.Measured.Z);
						// On logarithmic Nyquist axes only points with positive real and imaginary
						// parts can be plotted; on linear axes values are divided by 1000 to match
						// the kΩ titles.
						if(!Doc.Settings.NyquistLogarithmic || (d.Measured.Re>0 && d.Measured.Im>0)) {
							double x= d.Measured.Re/(Doc.Settings.NyquistLogarithmic?1:1000);
							double y= d.Measured.Im/(Doc.Settings.NyquistLogarithmic?1:1000);
							// Frequencies outside the analysis range go to the gray
							// RealImagIgnored series instead of RealImag.
							if(Doc.Settings.AnalyseFrequency(d.F)) {
								chart1.Series["RealImag"+WellNum].Points.Add(new DataPoint(x, y));
							} else {
								chart1.Series["RealImagIgnored"+WellNum].Points.Add(new DataPoint(x, y));
							}
							re.Value(x);
							im.Value(y);
						}
					} else {
						// Readings without a measurement still add an empty point at their
						// frequency to both Bode series.
						chart1.Series["θ"+WellNum].Points.Add(new DataPoint(d.F, 0) { IsEmpty= true });
						chart1.Series["|Z|"+WellNum].Points.Add(new DataPoint(d.F, 0) { IsEmpty= true });
					}
				}

				ChartModel(sweep, well);
			} else {
				ChartModel(null, null);
			}
			bool hasPoints= chart1.Series["θ"+WellNum].Points.Count>0;
			// With no readings at all, an empty point is put at the arithmetic middle of the scan
			// range, e.g. 10 to 1000 Hz gives 505 Hz.
			if(!hasPoints) {
				double fMid= (Doc.Settings.ScanMin+Doc.Settings.ScanMax)/2;
				chart1.Series["θ"+WellNum].Points.Add(new DataPoint(fMid, 100000) { IsEmpty= true });
				chart1.Series["|Z|"+WellNum].Points.Add(new DataPoint(fMid, 100000) { IsEmpty= true });
			}
			if(chart1.Series["RealImag"+WellNum].Points.Count==0)
				chart1.Series["RealImag"+WellNum].Points.Add(new DataPoint(1, 1) { IsEmpty= true });

			NyquistArea.AxisX.RoundAxisValues();

			// The magnitude range is rounded out to whole decades, e.g. 2300 to 45000 Ω gives 1000
			// to 100000 Ω.
			double magMax= Math.Pow(10, Math.Ceiling(Math.Log10(mag.Max)));
			double magMin= Math.Pow(10, Math.Floor(Math.Log10(mag.Min)));
			if(magMin<=0)
				magMin= 1.0;

			// The frequency axis covers both the measured frequencies and the sweep's own limits,
			// then widens further to any enabled extrapolation limit.
			double fMeasMin= sweep!=null?Math.Min(measF.Min, sweep.FMin):Doc.Settings.ScanMin;
			double fMeasMax= sweep!=null?Math.Max(measF.Max, sweep.FMax):Doc.Settings.ScanMax;
			if(Doc.Settings.ExtrapolateMin && Doc.Settings.ExtraploateFMin<fMeasMin)
				fMeasMin= Doc.Settings.ExtraploateFMin;
			if(Doc.Settings.ExtrapolateMax && Doc.Settings.ExtraploateFMax>fMeasMax)
				fMeasMax= Doc.Settings.ExtraploateFMax;
			// Decimal places for the frequency labels come from the lowest frequency, e.g. 0.05 Hz
			// gives floor(log10) = -2 and format "F2"; 1 Hz and above clamp to "F0".
			int f1s= fMeasMin>0.0? (int)(-Math.Floor(Math.Log10(fMeasMin))): 1;
			if(f1s<0)
				f1s= 0;
			BodeArea.AxisX.LabelStyle.Format= "F"+f1s;
			BodeArea.AxisX.Maximum= fMeasMax;
			BodeArea.AxisX.Minimum= fMeasMin;
			BodeArea.AxisX.IsLogarithmic= true;

			if(Doc.Settings.BodeLeftAuto) {
				if(hasPoints) {
					BodeArea.AxisY.Minimum= magMin;
					BodeArea.AxisY.Maximum= magMax;
				} else {
					BodeArea.AxisY.Minimum= 1000.0;
					BodeArea.AxisY.Maximum= 1000000.0;
				}
			} else {
				BodeArea.AxisY.Minimum= Doc.Settings.BodeLeftMin;
				BodeArea.AxisY.Maximum= Doc.Settings.BodeLeftMax;
			}

			if(Doc.Settings.BodeThetaAuto) {
				// Auto phase keeps a fixed 0 to 90° range unless the data goes past an end, in
				// which case that end is set to NaN and left to autoscaling.
				BodeArea.AxisY2.Minimum= phase.Min<0?double.NaN:0;
				BodeArea.AxisY2.Maximum= phase.Max>90?double.NaN:90;
			} else {
				BodeArea.AxisY2.Minimum= Doc.Settings.BodeThetaMin;
				BodeArea.AxisY2.Maximum= Doc.Settings.BodeThetaMax;
			}

			double xMin, xMax, yMin, yMax;
			if(Doc.Settings.NyquistLogarithmic) {
				if(Doc.Settings.NyquistAuto) {
					xMin= re.Min;
					yMin= im.Min;
					xMax= re.Max;
					yMax= im.Max;
					// With auto scaling the data range is padded by 10% and rounded out to
					// decades, e.g. real 150 to 2300 Ω gives 135 to 2530 and then 100 to 10000 Ω.
					if(xMin<=0) xMin= 1;
					if(yMin<0) yMin= 1;
					xMin= Math.Pow(10, Math.Floor(Math.Log10(xMin*0.9)));
					xMax= Math.Pow(10, Math.Ceiling(Math.Log10(xMax*1.1)));
					yMin= Math.Pow(10, Math.Floor(Math.Log10(yMin*0.9)));
					yMax= Math.Pow(10, Math.Ceiling(Math.Log10(yMax*1.1)));
				} else {
					xMin= Doc.Settings.NyquistReMin;
					xMax= Doc.Settings.NyquistReMax;
					yMin= Doc.Settings.NyquistImMin;
					yMax= Doc.Settings.NyquistImMax;
				}
				// Logarithmic axes need positive bounds, so this clamp covers both the auto and
				// the manual settings.
				if(xMin<=0) xMin= 1;
				if(yMin<=0) yMin= 1;
			} else {
				if(Doc.Settings.NyquistAuto) {
					if(re.Min<0.0) {
						// Negative minima (in kΩ) are padded by 1.9 and rounded out to a decade,
						// e.g. -0.3 kΩ gives -0.57 and then -1 kΩ.
						xMin= -Math.Pow(10, Math.Ceiling(Math.Log10(-re.Min*1.9)));
					} else {
						xMin= 0.0;
					}
					if(im.Min<0.0) {
						yMin= -Math.Pow(10, Math.Ceiling(Math.Log10(-im.Min*1.9)));
					} else {
						yMin= 0.0;
					}
					// The maxima come straight from the data; the minima are already fixed above,
					// and ScaleRound then adjusts both ends.
					xMax= re.Max;
					yMax= im.Max;
					Helper.ScaleRound(ref xMin, ref xMax);
					Helper.ScaleRound(ref yMin, ref yMax);
				} else {
					// Manual Nyquist limits are held in Ω and are converted here to the kΩ used by
					// the linear axes.
					xMin= Doc.Settings.NyquistReMin/1000.0;
					xMax= Doc.Settings.NyquistReMax/1000.0;
					yMin= Doc.Settings.NyquistImMin/1000.0;
					yMax= Doc.Settings.NyquistImMax/1000.0;
				}
			}

			NyquistArea.AxisX.Minimum= xMin;
			NyquistArea.AxisY.Minimum= yMin;
			NyquistArea.AxisX.Maximum= xMax;
			NyquistArea.AxisY.Maximum= yMax;
		}
		private void ChartModel(Sweep sweep, Sweep.Well well) {
			chart1.Series["Fit |Z|"+WellNum].Points.Clear();
			chart1.Series["Fit θ"+WellNum].Points.Clear();
			chart1.Series["FitRealImag"+WellNum].Points.Clear();

			// The titles are reset before the early return, so any statistics text from an earlier
			// fill is dropped even when no fit is drawn.
			NyquistArea.AxisX.Title= "Real"+(Doc.Settings.NyquistLogarithmic?" Ω":" kΩ");
			BodeArea.AxisX.Title= "Frequency Hz";
			// A fit is drawn only when ShowPlots turned it on and the well has a model with valid
			// parameters.
			if(!ShowFit || sweep==null || well==null || well.M==null || !well.M.Parameters.Valid)
				return;
			if(well.Stats!=null) {
				NyquistArea.AxisX.Title+= " : "+well.Stats.InfoBlock;
				BodeArea.AxisX.Title+= " : "+well.Stats.InfoBlock;
			}

			// Each step multiplies the frequency by 10^(1/15), giving 15 points per decade.
			double sep= Math.Pow(10, 1.0/15);
			double fMin= sweep.FMin;
			if(Doc.Settings.ExtrapolateMin && Doc.Settings.ExtraploateFMin<fMin)
				fMin= Doc.Settings.ExtraploateFMin;
			double fMax= sweep.FMax;
			if(Doc.Settings.ExtrapolateMax && Doc.Settings.ExtraploateFMax>fMax)
				fMax= Doc.Settings.ExtraploateFMax;
			int i= 0;
			double f;
			// The do-while evaluates at least one frequency, and the last evaluated f is at or
			// just past fMax, so the curve reaches the right edge of the axis.
			do {
				f= fMin*Math.Pow(sep, i);
				Model.Complex fit = well.M.CalcAt(f);
				// Frequencies where the model gives NaN or infinite values are skipped in all
				// three fit series.
				if(!double.IsNaN(fit.Re) && !double.IsNaN(fit.Im) && !double.IsInfinity(fit.Re) && !double.IsInfinity(fit.Im)) {
					chart1.Series["Fit |Z|"+WellNum].Points.AddXY(f, fit.Z);
					chart1.Series["Fit θ"+WellNum].Points.AddXY(f, fit.PhaseDeg);
					if(!Doc.Settings.NyquistLogarithmic || (fit.Re>0 && fit.Im>0)) {
						chart1.Series["FitRealImag"+WellNum].Points.AddXY(fit.Re/(Doc.Settings.NyquistLogarithmic?1:1000), fit.Im/(Doc.Settings.NyquistLogarithmic?1:1000));
					}
				}
				i++;
			} while(f<fMax);
		}
		/// <summary>
		/// Visibility applies at once, while the fit flag only matters at the next FillChart.
		/// </summary>
		public void ShowPlots(bool bode, bool nyquist, bool fit) {
			BodeArea.Visible= bode;
			NyquistArea.Visible= nyquist;
			ShowFit= fit;
		}
	}
}
