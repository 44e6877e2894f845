/*
 * Tests that open the Sweeps, EIS, NotesEditor and DVM windows on the sample document, reach their
 * private controls by name through CoreTests.Get, and check grids, chart series and document state
 * after clicks and edits. Each test loads or fits a sample Doc first, then drives the window with
 * ShowSweep, ParamsChanged or ModelChanged. Doc.Settings is reached through the type, so the
 * settings a test changes are shared static state.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using lanleRa;
using lanleRa.Forms;
using lanleRa.Measurement;
using Xunit;

namespace lanleRa.Tests
{
	public class WindowTests
	{
		[Fact]
		public void SweepsShowsTheChosenWellsReadingsAndParameters()
		{
			Doc doc = new Doc();
			doc.LoadSample();
			// Well 3 of the first sweep gets other readings than the rest
			Sweep s = doc.Data.Sweeps[0];
			// Giving well 3 the readings of another sweep before fitting makes its fitted Rm
			// differ from well 1's, which the check against well 1 in the model grid relies on.
			s.Wells[2].Readings = doc.Data.Sweeps[2].Wells[0].Readings;
			CoreTests.FitAll(doc);

			using (Sweeps f = new Sweeps(doc))
			{
				f.Show();
				f.ShowSweep(s);
				// The index is zero-based, so 2 selects well 3, and the model grid's labels carry
				// the suffix 3.
				CoreTests.Get<WellSelector>(f, "wellSelector").SelectedIndex = 2;

				DataGridView readings = CoreTests.Get<DataGridView>(f, "dgvReadings");
				Assert.Equal(s.Wells[2].Readings.Count, readings.Rows.Count);
				// The readings grid holds formatted text, so the phase is compared as a
				// two-decimal string.
				Assert.Equal(s.Wells[2].Readings[0].Measured.PhaseDeg.ToString("F2"), readings.Rows[0].Cells[1].Value);
				DataGridView model = CoreTests.Get<DataGridView>(f, "dgvModel");
				Assert.Equal("Rm3 (kΩ)", model.Rows[2].Cells[0].Value);
				Assert.Equal(s.Wells[2].M.Parameters["Rm"].FormatValueForTable(), model.Rows[2].Cells[2].Value);
				Assert.NotEqual(s.Wells[0].M.Parameters["Rm"].FormatValueForTable(), model.Rows[2].Cells[2].Value);

				// Each click toggles the diagnostic view: 3 columns become 9 and the second click
				// brings back 3, while the row count stays one per reading.
				CoreTests.Get<ToolStripMenuItem>(f, "diagnosticInformationToolStripMenuItem").PerformClick();
				Assert.Equal(9, readings.Columns.Count);
				Assert.Equal(s.Wells[2].Readings.Count, readings.Rows.Count);
				CoreTests.Get<ToolStripMenuItem>(f, "diagnosticInformationToolStripMenuItem").PerformClick();
				Assert.Equal(3, readings.Columns.Count);
				Assert.Equal(s.Wells[2].Readings.Count, readings.Rows.Count);
			}
		}

		[Fact]
		public void EISHasAnAreaPerDisplayedWellAndTheFitOnlyWithShowFit()
		{
			Doc doc = CoreTests.FittedSample();
			// There is one flag per well; the true entries at indexes 0, 2, 3 and 7 give exactly
			// four visible Bode areas named by those indexes.
			Doc.Settings.DisplayWells = new bool[] { true, false, true, true, false, false, false, true };
			Sweep s = doc.Data.Sweeps[0];

			using (EIS f = new EIS(doc, true))
			{
				f.Show();
				f.ShowSweep(s, false);
				Chart chart = CoreTests.Get<Chart>(f, "TheChart");
				Assert.Equal(new[] { "Bode0", "Bode2", "Bode3", "Bode7" }, chart.ChartAreas.Where(a => a.Visible).Select(a => a.Name));
				Assert.Equal(s.Wells[3].Readings.Count, chart.Series["|Z|3"].Points.Count);
				Assert.NotEmpty(chart.Series["Fit |Z|3"].Points);

				// The click switches the overlay setting off, which empties the fit series while
				// the measured |Z| series keeps all its points.
				CoreTests.Get<ToolStripMenuItem>(f, "fitOverlayToolStripMenuItem").PerformClick();
				Assert.False(Doc.Settings.EISBodeFitOverlay);
				Assert.Empty(chart.Series["Fit |Z|3"].Points);
				Assert.Equal(s.Wells[3].Readings.Count, chart.Series["|Z|3"].Points.Count);

				// The linear Nyquist plot shows a reading with a negative real part, and its axis
				// reaches below 0
				Doc.Settings.NyquistLogarithmic = false;
				// Only the first reading (i == 0) is replaced, keeping its frequency, with real
				// part -300 and imaginary part 2000; ParamsChanged then makes the open window
				// redraw.
				s.Wells[3].Readings = s.Wells[3].Readings.Select((r, i) => i > 0 ? r : new Model.TPDataPoint() { F = r.F, Measured = new Model.Complex(-300, 2000) }).ToList();
				doc.ParamsChanged();
				Assert.Equal(s.Wells[3].Readings.Count, chart.Series["RealImag3"].Points.Count);
				Assert.True(chart.ChartAreas["Nyquist3"].AxisX.Minimum < 0);
			}
		}

		[Fact]
		public void NotesEditsTheDocumentsNotes()
		{
			Doc doc = new Doc();
			doc.LoadSample();

			using (NotesEditor f = new NotesEditor(doc, new Device(doc)))
			{
				f.Show();
				TextBox text = CoreTests.Get<TextBox>(f, "tbText");
				Assert.Equal("Sample data", text.Text);

				// The notes store the text with "\r\n" turned into "\n", and the edit marks the
				// document dirty.
				text.Text = "first line\r\n";
				Assert.Equal("first line\n", doc.Data.Notes);
				Assert.True(doc.Dirty);
				// With the caret at the end, the W3 button appends "Well 3, " after the existing
				// line.
				text.SelectionStart = text.Text.Length;
				CoreTests.Get<Button>(f, "bnW3").PerformClick();
				Assert.Equal("first line\nWell 3, ", doc.Data.Notes);

				// Copy All of empty notes
				text.Text = "";
				// Only checks that Copy All on empty notes completes without an exception.
				CoreTests.Get<Button>(f, "bnCopyAll").PerformClick();
			}
		}

		[Fact]
		public void DVMShowsTheChosenMeasurementsAndFollowsParamsChanged()
		{
			Doc doc = CoreTests.FittedSample();
			Measurement.Measurement rm = doc.AllMeasurements.First(m => m.Name == "Rm");
			Measurement.Measurement gof = doc.AllMeasurements.OfType<GOF>().First();
			foreach (Measurement.Measurement m in doc.AllMeasurements)
			{
				// Only Rm is shown in the DVM to begin with.
				Doc.Settings.SetShowMeasurement(m, TQSettings.GTD.DVM, m == rm);
			}
			// A sweep whose values the results table partly marks as failing
			Sweep s = doc.Data.Sweeps.First(x => x.Comment.StartsWith("High conduction"));
			int row = doc.ResultsTab.Rows.IndexOf(s.ResultsTabEntry);
			int rm1 = doc.ResultsTab.Columns.IndexOf("Rm1\nkΩ");

			using (DVM f = new DVM(doc))
			{
				f.Show();
				f.ShowSweep(s, false);
				DVMDrawer d = CoreTests.Get<DVMDrawer>(f, "Drawer");
				// One row per well (8) and one column per shown measurement (1).
				Assert.Equal(new[] { 8, 1 }, new[] { d.Values.GetLength(0), d.Values.GetLength(1) });
				Assert.Equal(s.ResultsTabEntry[rm1], d.Values[0, 0]);
				Assert.False(doc.RTCellOK[row][rm1]);
				// The drawer marks the same value as failing that the results table does.
				Assert.False(d.ValueOK[0, 0]);

				Doc.Settings.SetShowMeasurement(gof, TQSettings.GTD.DVM, true);
				doc.ParamsChanged();
				Assert.Equal(2, d.Values.GetLength(1));
				// Column 1 is GOF, and row 7 is well 8's value.
				Assert.Equal(gof.FormatValueForTable(s.Wells[7].Stats.GOF), d.Values[7, 1]);

				// A circuit without Cm: its columns follow the new circuit's measurements
				Doc.Settings.SetShowMeasurement(doc.AllMeasurements.First(m => m.Name == "Cm"), TQSettings.GTD.DVM, true);
				doc.ParamsChanged();
				Assert.Equal(3, d.Values.GetLength(1));
				// As Form1 shows the selected sweep again when the results table is rebuilt, here
				// with the background fitter done first
				doc.NewResultsTab += () => { CoreTests.FitAll(doc); f.ShowSweep(s, false); };
				Doc.Settings.Model = "QQR";
				doc.ModelChanged();
				CoreTests.FitAll(doc);
				f.ShowSweep(s, true);
				// The new circuit has no Cm, so only Rm and GOF remain as columns.
				Assert.Equal(2, d.Values.GetLength(1));
				Assert.Equal(rm.FormatValueForTable(s.Wells[0].M.Parameters["Rm"].Value), d.Values[0, 0]);
			}
		}
	}
}
