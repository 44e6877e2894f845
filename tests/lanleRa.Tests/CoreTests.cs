/*
 * Tests for lanleRa that drive its Doc, main window, device dialog, circuit models, fitter, logger
 * and helpers, checking each outcome with xUnit assertions. FitAll and FittedSample run the
 * fitting loop on the test thread, so results are ready when they return. Get reads private fields
 * by reflection to reach the window's controls. MainWindow and Close build a Form1 without showing
 * it and stop its fitter. Several tests change the static Doc.Settings, so a test's settings can
 * carry into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lanleRa;
using lanleRa.Forms;
using lanleRa.Measurement;
using lanleRa.Model;
using lanleRa.Model.Circuit;
using Xunit;

namespace lanleRa.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Plausible values for every parameter name the circuits use
		/// </summary>
		static readonly Dictionary<string, double> Plausible = new Dictionary<string, double>()
		{
			{ "Re", 500 }, { "Cs", 2e-7 }, { "Qs", 2e-7 }, { "αs", 0.9 },
			{ "Rm", 1e6 }, { "Cm", 1e-8 }, { "Qm", 1e-8 }, { "αm", 0.95 },
			{ "Rn", 1e5 }, { "Cn", 1e-6 }, { "Qn", 1e-6 }, { "αn", 0.85 },
		};

		internal static void FitAll(Doc doc)
		{
			// As Form1's background worker: fit each pending sweep, then tell the Doc
			Sweep s;
			// DoOneFit is called until it returns null, so when FitAll returns no sweep is
			// pending; a Doc with nothing to fit returns at once.
			while ((s = doc.DoOneFit()) != null)
			{
				doc.SweepFitDone(s);
			}
		}

		internal static Doc FittedSample()
		{
			Doc doc = new Doc();
			// Several tests start from this: the sample data, already fitted with the current
			// model.
			doc.LoadSample();
			FitAll(doc);
			return doc;
		}

		/// <summary>
		/// A window's control, or other private field, by its name
		/// </summary>
		internal static T Get<T>(object o, string field)
		{
			// GetField returns null for a wrong name, which then fails here with a
			// NullReferenceException; a wrong T fails the cast.
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// The main window with its Doc, never shown (showing it asks for the serial port)
		/// </summary>
		internal static Form1 MainWindow(out Doc doc)
		{
			Form1 main = new Form1(null);
			// The window's Doc is read from its private field "Doc", so the test and the window
			// share one document.
			doc = Get<Doc>(main, "Doc");
			return main;
		}

		internal static void Close(Form1 main)
		{
			// Stops the window's fitter as closing it would
			typeof(Form1).GetField("Quitting", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, true);
			// Quitting is set before Dispose so the background fitter stops rather than working on
			// a disposed window.
			main.Dispose();
		}

		[Fact]
		public void StartOffersTheDevicesAndOpensInAnalysisMode()
		{
			Doc doc;
			Form1 main = MainWindow(out doc);
			try
			{
				DeviceSelect select = new DeviceSelect(doc);
				ListBox ports = Get<ListBox>(select, "lbPorts");
				Assert.Equal("Analysis only (no hardware)", ports.SelectedItem);
				// One entry per serial port plus the analysis-only entry.
				Assert.Equal(System.IO.Ports.SerialPort.GetPortNames().Length + 1, ports.Items.Count);
				// Shown first because PerformClick acts only on a button that can be selected.
				select.Show();
				Get<Button>(select, "bnOK").PerformClick();
				Assert.Equal(DialogResult.OK, select.DialogResult);
				Assert.Null(doc.COMPort);
				Assert.Equal("Analysis Mode", Get<ToolStripStatusLabel>(main, "tsRunning").Text);

				// The status bar shows the sample's settings, not the last document's
				Doc.Settings.Steps = 3;
				// Steps is set to 3 and published first, so a status of "10 per decade" can only
				// come from loading the sample.
				doc.SettingsChanged();
				Get<ToolStripMenuItem>(main, "sampleToolStripMenuItem").PerformClick();
				Assert.Equal("10 per decade", Get<ToolStripStatusLabel>(main, "tsSteps").Text);
			}
			finally
			{
				Close(main);
			}
		}

		[Fact]
		public void SampleDataFitsSimpleCCRWithCCR()
		{
			Doc doc = FittedSample();
			Assert.Equal("CCR", Doc.Settings.Model);
			Sweep simple = doc.Data.Sweeps.First(s => s.Comment == "Simple CCR");
			foreach (Sweep.Well w in simple.Wells)
			{
				Assert.NotNull(w.M);
				// Rm must land between 0.8 MΩ and 1.3 MΩ, and its error must pass the settings'
				// parameter check.
				Assert.InRange(w.M.Parameters["Rm"].Value, 0.8e6, 1.3e6);
				Assert.InRange(w.M.Parameters["Cm"].Value, 1e-9, 1e-7);
				Assert.True(Doc.Settings.GOFOK(w.Stats), "GOF " + w.Stats.GOF);
				Assert.True(Doc.Settings.ParameterOK(w.M.Parameters["Rm"]));
			}
			// The results table shows the fitted values without flagging them
			DataRowOK(doc, simple);

			// In siemens, with the series resistance free from its initial 0 Ω
			Doc.Settings.ResOhms = false;
			// ResOhms false switches Rm to the conductance Gm, so 1/Gm is checked against the same
			// range as Rm.
			doc.ModelChanged();
			FitAll(doc);
			foreach (Sweep.Well w in simple.Wells)
			{
				Assert.True(w.Stats.Status > 0, "status " + w.Stats.Status);
				Assert.InRange(1 / w.M.Parameters["Gm"].Value, 0.8e6, 1.3e6);
				Assert.True(Doc.Settings.GOFOK(w.Stats), "GOF " + w.Stats.GOF);
			}
		}

		static void DataRowOK(Doc doc, Sweep s)
		{
			int row = doc.ResultsTab.Rows.IndexOf(s.ResultsTabEntry);
			// The first column whose name starts with "Rm1"; "—" would mean no value was shown.
			string rm = doc.ResultsTab.Columns.Cast<System.Data.DataColumn>().First(c => c.ColumnName.StartsWith("Rm1")).ColumnName;
			Assert.NotEqual("—", (string)s.ResultsTabEntry[rm]);
			Assert.All(doc.RTCellOK[row], ok => Assert.True(ok));
		}

		public static IEnumerable<object[]> CircuitNames()
		{
			// One theory case per circuit choice, by name.
			return Circuits.Choices.Select(c => new object[] { c.Name });
		}

		[Theory]
		[MemberData(nameof(CircuitNames))]
		public void EachCircuitReproducesItsOwnData(string name)
		{
			Doc doc = new Doc();
			Doc.Settings.Model = name;
			doc.ModelChanged();
			Model.Circuit.Model truth = Doc.CreateModel();
			foreach (Parameter p in truth.Parameters.List)
			{
				// A circuit with a parameter name missing from Plausible fails here with
				// KeyNotFoundException.
				p.Value = Plausible[p.Name];
			}
			Sweep s = new Sweep() { FMin = 0.1, FMax = 10000, Include = true, When = DateTime.Now };
			foreach (double f in Device.CalculateSteps(0.1, 10000, 10))
			{
				// Noise-free readings computed by the model itself, so a working fit must reach a
				// passing GOF.
				s.Wells[0].Readings.Add(new TPDataPoint() { F = f, Measured = truth.CalcAt(f) });
			}
			doc.Data.Sweeps.Add(s);
			doc.RecalculateAndRefill(true);
			FitAll(doc);

			Sweep.Well w = s.Wells[0];
			Assert.NotNull(w.Stats);
			Assert.True(Doc.Settings.GOFOK(w.Stats), name + " GOF " + w.Stats.GOF);
		}

		[Fact]
		public void MinimumPhaseIsFoundInsideTheRangeAndFlaggedAtItsEnds()
		{
			// A new Doc puts the default settings in place
			new Doc();
			Model.Circuit.Model m = Circuits.Create("CCR");
			m.Parameters["Re"].Value = 0;
			m.Parameters["Cs"].Value = 1e-6;
			m.Parameters["Rm"].Value = 1e4;
			m.Parameters["Cm"].Value = 1e-7;

			// Independent search on a fine grid
			double best = 0, bestPhase = double.MaxValue;
			// 0.01 Hz steps from 1 to 1000 Hz, about 99,900 evaluations; the tolerance below is
			// ten of these steps.
			for (double f = 1; f <= 1000; f += 0.01)
			{
				double ph = m.CalcAt(f).PhaseDeg;
				if (ph < bestPhase) { bestPhase = ph; best = f; }
			}

			bool ok;
			double fAt = new MinimumPhaseFrequency().ValueFor(Doc.Settings, null, m, 1, 1000, out ok);
			Assert.True(ok);
			Assert.InRange(fAt, best - 0.1, best + 0.1);
			Assert.Equal(bestPhase, new MinimumPhasePhase().ValueFor(Doc.Settings, null, m, 1, 1000, out ok), 2);
			double z = m.CalcAt(best).Z;
			// The flag true gives |Z|, false its reciprocal, each within 0.1 %.
			Assert.InRange(new MinimumPhaseMagnitude(true).ValueFor(Doc.Settings, null, m, 1, 1000, out ok), z * 0.999, z * 1.001);
			Assert.InRange(new MinimumPhaseMagnitude(false).ValueFor(Doc.Settings, null, m, 1, 1000, out ok), 0.999 / z, 1.001 / z);

			// A range that starts after the minimum finds it at its start, which is not OK
			Assert.Equal(best * 2, new MinimumPhaseFrequency().ValueFor(Doc.Settings, null, m, best * 2, 1000, out ok));
			Assert.False(ok);
		}

		[Fact]
		public void FitKeepsLockedParametersAndStaysInsideBounds()
		{
			Doc doc = FittedSample();
			Sweep.Well w = doc.Data.Sweeps.First(s => s.Comment == "Simple CCR").Wells[0];
			double rm = w.M.Parameters["Rm"].Value;

			// Rm is locked at 90 % of its fitted value and Cm capped at half its own, so the fit
			// must leave Rm exactly there and press Cm against its cap, matched to 12 decimal
			// places.
			w.M.Parameters["Rm"].Lock(rm * 0.9);
			w.M.Parameters["Cm"].Limit(0, w.M.Parameters["Cm"].Value * 0.5);
			new LMFitter3().FitIt(w, false);

			Assert.Equal(rm * 0.9, w.M.Parameters["Rm"].Value);
			Assert.InRange(w.M.Parameters["Cm"].Value, 0, w.M.Parameters["Cm"].Max);
			Assert.Equal(w.M.Parameters["Cm"].Max, w.M.Parameters["Cm"].Value, 12);

			// justErrors leaves the parameters where they are
			double cs = w.M.Parameters["Cs"].Value;
			new LMFitter3().FitIt(w, true);
			Assert.Equal(cs, w.M.Parameters["Cs"].Value);
			Assert.False(double.IsNaN(w.M.Parameters["Cs"].ErrorRaw));
		}

		[Fact]
		public void LogLinesFromOtherThreadsMeetTheLogClosing()
		{
			// As the device's threads log while the user turns logging off and on
			string file = System.IO.Path.GetTempFileName();
			Exception failed = null;
			bool done = false;
			// An exception on this thread would not fail the test by itself, so it is kept in
			// failed and asserted after Join.
			System.Threading.Thread writer = new System.Threading.Thread(() =>
			{
				try
				{
					while (!done)
					{
						Logger.Log("from another thread");
					}
				}
				catch (Exception e)
				{
					failed = e;
				}
			});
			writer.Start();
			// Up to 300 open/close cycles race the writer; the loop ends early on the first caught
			// exception.
			for (int i = 0; i < 300 && failed == null; i++)
			{
				Logger.Open(file);
				Logger.Close();
			}
			done = true;
			writer.Join();
			System.IO.File.Delete(file);
			Assert.Null(failed);
		}

		[Fact]
		public void SIFormatsAndReads()
		{
			Assert.Equal("10k", SI.FormatSI(1e4));
			Assert.Equal("2.5n", SI.FormatSI(2.5e-9));
			Assert.Equal("1", SI.FormatSI(1));
			Assert.Equal("0", SI.FormatSI(0));
			// Key 0 is absent, in line with 1 formatting with no letter.
			Assert.False(SI.SIPrefixesToLetter.ContainsKey(0));

			double v;
			Assert.True(SI.InterpretSI(new ComboBox() { Text = "10k" }, out v));
			Assert.Equal(1e4, v);
			Assert.True(SI.InterpretSI(new ComboBox() { Text = "-45" }, out v));
			Assert.Equal(-45, v);
			Assert.True(SI.InterpretSI(new ComboBox() { Text = SI.FormatSI(4.7e-6) }, out v));
			// A formatted value must read back to the same number to 12 decimal places.
			Assert.Equal(4.7e-6, v, 12);
			Assert.False(SI.InterpretSI(new ComboBox() { Text = "ten" }, out v));
		}

		[Fact]
		public void SettingsRules()
		{
			TQSettings s = new TQSettings();
			GOF gof = new GOF();
			Assert.False(s.ShowMeasurement(gof, TQSettings.GTD.Table));
			s.SetShowMeasurement(gof, TQSettings.GTD.Table, true);
			Assert.True(s.ShowMeasurement(gof, TQSettings.GTD.Table));
			Assert.False(s.ShowMeasurement(gof, TQSettings.GTD.Graph));

			Sweep.Well.Statistics stats = new Sweep.Well.Statistics() { GOF = 5, GOFPhase = 50 };
			// With the default primary GOF, a GOF of 5 passes; switching to the phase GOF makes 50
			// the judged value, which fails. Null statistics always fail.
			Assert.True(s.GOFOK(stats));
			s.PrimaryGOF = TQSettings.GOFType.Phase;
			Assert.Equal(50, s.GOFValue(stats));
			Assert.False(s.GOFOK(stats));
			Assert.False(s.GOFOK(null));

			Parameter p = new Parameter("Rm", "Ω", "F2", true) { Value = 1000, ErrorRaw = 50 };
			// An error of 50 on 1000 passes, 200 fails, and a NaN error fails.
			Assert.True(s.ParameterOK(p));
			p.ErrorRaw = 200;
			Assert.False(s.ParameterOK(p));
			p.ErrorRaw = double.NaN;
			Assert.False(s.ParameterOK(p));

			s.AnalyseFMin = 10;
			s.AnalyseFMax = 100;
			// The limits read 0 and double.MaxValue until AnalyseMin and AnalyseMax are switched
			// on; the stored 10 and 100 then take effect, and only frequencies inside them are
			// analysed.
			Assert.Equal(0, s.AnalyseFMin);
			Assert.Equal(double.MaxValue, s.AnalyseFMax);
			Assert.True(s.AnalyseFrequency(1));
			s.AnalyseMin = true;
			s.AnalyseMax = true;
			Assert.Equal(10, s.AnalyseFMin);
			Assert.Equal(100, s.AnalyseFMax);
			Assert.False(s.AnalyseFrequency(1));
			Assert.True(s.AnalyseFrequency(50));
			Assert.False(s.AnalyseFrequency(101));
		}
	}
}
