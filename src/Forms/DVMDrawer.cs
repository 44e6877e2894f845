using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// The DVM's display: a row for each displayed well and a column for each measurement chosen
	/// for the DVM, with the values of the sweep shown in digits as large as their cells allow.
	/// The control paints the grid itself, since CoTableLayoutPanel's BeginUpdate and EndUpdate
	/// call user32.dll.
	/// </summary>
	internal class DVMDrawer : Control
	{
		private readonly Doc Doc;
		private Sweep CurrentSweep;
		private List<int> WellNum = new List<int>();
		private List<Measurement.Measurement> Shown = new List<Measurement.Measurement>();
		/// <summary>
		/// Text of each value and whether it passed the checks, indexed [row, column] as WellNum
		/// and Shown.
		/// </summary>
		internal string[,] Values = new string[0, 0];
		internal bool[,] ValueOK = new bool[0, 0];

		public DVMDrawer(Doc doc)
		{
			Doc = doc;
			// Painted in one double-buffered pass, and again whenever the size changes, so the
			// digits are scaled to the new cells.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			// Another circuit brings other measurements, so the columns are rebuilt for it too.
			Doc.ModelChanged += ParamsChanged;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Doc.ModelChanged -= ParamsChanged;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rebuilds the rows from the displayed wells, then refills the display for the sweep on
		/// show.
		/// </summary>
		public void ParamsChanged()
		{
			WellNum = new List<int>();
			for (int w = 0; w < Doc.Settings.DisplayWells.Length; w++)
			{
				if (Doc.Settings.DisplayWells[w])
					WellNum.Add(w);
			}
			ShowSweep(CurrentSweep, false);
		}

		/// <summary>
		/// As in EIS.ShowSweep, a live update for a sweep other than the one on show is ignored;
		/// updating=false switches to the sweep.
		/// </summary>
		public void ShowSweep(Sweep s, bool updating)
		{
			if (updating && CurrentSweep != s)
				return;

			CurrentSweep = s;
			// The document's measurements of the moment: a change of circuit replaces them, and
			// the sweep may be shown again before this control's ModelChanged handler runs.
			Shown = new List<Measurement.Measurement>();
			foreach (Measurement.Measurement m in Doc.AllMeasurements)
			{
				if (Doc.Settings.ShowMeasurement(m, TQSettings.GTD.DVM))
					Shown.Add(m);
			}
			Values = new string[WellNum.Count, Shown.Count];
			ValueOK = new bool[WellNum.Count, Shown.Count];
			for (int r = 0; r < WellNum.Count; r++)
			{
				Sweep.Well well = s == null ? null : s.Wells[WellNum[r]];
				for (int c = 0; c < Shown.Count; c++)
				{
					// Each value is worked out, formatted and checked as the results table does
					// it (Doc.RowFor); a well without a fitted model shows a dash.
					Values[r, c] = "—";
					ValueOK[r, c] = true;
					if (well == null || well.M == null)
						continue;
					bool usedInCalc;
					double d = Shown[c].ValueFor(Doc.Settings, well, well.M, Math.Max(s.FMin, Doc.Settings.AnalyseFMin), Math.Min(s.FMax, Doc.Settings.AnalyseFMax), out usedInCalc);
					if (double.IsNaN(d))
					{
						Values[r, c] = "N/A";
						ValueOK[r, c] = false;
					}
					else
					{
						Values[r, c] = Shown[c].FormatValueForTable(d);
						ValueOK[r, c] = Doc.Settings.GOFOK(well.Stats) && usedInCalc;
					}
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);

			// The well names take the first column and the measurement names the first row.
			int rows = WellNum.Count + 1;
			int cols = Shown.Count + 1;
			Size cell = new Size(ClientSize.Width / cols, ClientSize.Height / rows);
			if (cell.Width < 8 || cell.Height < 8)
				return;

			List<string> headings = new List<string>();
			foreach (int w in WellNum)
				headings.Add(Doc.WellName(w, Doc.NameStyle.Long));
			foreach (Measurement.Measurement m in Shown)
				headings.Add((m.Name + " " + m.TableUnits).Trim());
			List<string> values = new List<string>();
			foreach (string v in Values)
				values.Add(v);

			// One size for all the digits, the largest at which every value fits its cell.
			int maxWidth;
			Size inside = new Size(cell.Width - 4, cell.Height - 2);
			using (Font headingFont = Helper.GetAdjustedFont(g, headings, Font, inside, 14, 6, out maxWidth, true))
			using (Font valueFont = Helper.GetAdjustedFont(g, values, Font, inside, Math.Max(6, cell.Height), 6, out maxWidth, true))
			using (StringFormat centre = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			using (Brush text = new SolidBrush(ForeColor))
			{
				for (int r = 0; r < WellNum.Count; r++)
					g.DrawString(headings[r], headingFont, text, new RectangleF(0, (r + 1) * cell.Height, cell.Width, cell.Height), centre);
				for (int c = 0; c < Shown.Count; c++)
					g.DrawString(headings[WellNum.Count + c], headingFont, text, new RectangleF((c + 1) * cell.Width, 0, cell.Width, cell.Height), centre);
				for (int r = 0; r < WellNum.Count; r++)
				{
					for (int c = 0; c < Shown.Count; c++)
					{
						// Red marks a value the results table shows as failing its checks.
						g.DrawString(Values[r, c], valueFont, ValueOK[r, c] ? text : Brushes.Red, new RectangleF((c + 1) * cell.Width, (r + 1) * cell.Height, cell.Width, cell.Height), centre);
					}
				}
			}

			for (int r = 1; r < rows; r++)
				g.DrawLine(Pens.Silver, 0, r * cell.Height, cols * cell.Width, r * cell.Height);
			for (int c = 1; c < cols; c++)
				g.DrawLine(Pens.Silver, c * cell.Width, 0, c * cell.Width, rows * cell.Height);
		}
	}
}
