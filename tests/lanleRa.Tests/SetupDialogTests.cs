/*
 * Drives the Setup dialogs and About as a user would. Each test starts from a new Doc, which
 * resets the static Doc.Settings, then sets named controls through CoreTests.Get and clicks OK.
 * The refusal test compares the XML of all settings before and after, which shows the dialog wrote
 * nothing. Tests that open the main window close it in finally so later tests start without it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using lanleRa.Forms;
using lanleRa.Measurement;
using lanleRa.Model.Circuit;
using Xunit;

namespace lanleRa.Tests
{
	/// <summary>
	/// The Setup dialogs and About, driven as a user would: set the controls, click OK
	/// </summary>
	public class SetupDialogTests
	{
		static void Set(Form f, string box, string text)
		{
			CoreTests.Get<Control>(f, box).Text = text;
		}

		static void ClickOK(Form f)
		{
			CoreTests.Get<Button>(f, "bnOK").PerformClick();
		}

		/// <summary>
		/// XmlSerializer writes the public read/write properties and fields, so equal strings mean
		/// no serialised setting changed.
		/// </summary>
		static string AsXml(TQSettings s)
		{
			StringWriter w = new StringWriter();
			new XmlSerializer(typeof(TQSettings)).Serialize(w, s);
			return w.ToString();
		}

		/// <summary>
		/// Keeps the part of each column name before the newline, i.e. the label without its unit.
		/// </summary>
		static string[] Columns(Doc doc)
		{
			return doc.ResultsTab.Columns.Cast<DataColumn>().Select(c => c.ColumnName.Split('\n')[0]).ToArray();
		}

		[Fact]
		public void HardwareSetupOKWritesTheScanRepeatsAndSync()
		{
			// The Doc is built only for its side effect of resetting Doc.Settings to defaults.
			new Doc();
			HardwareSetup f = new HardwareSetup(Doc.Settings, false);
			f.Show();
			Set(f, "txtScanMin", "10");
			Set(f, "txtScanMax", "1000");
			Set(f, "txtSteps", "5");
			Set(f, "txtApplymV", "50");
			Set(f, "txtBetweenStarts", "2");
			CoreTests.Get<ComboBox>(f, "cbUnits").SelectedItem = Helper.NiceTime.TimeUnits.Hours;
			CoreTests.Get<CheckBox>(f, "cbInfinite").Checked = true;
			// The box that "until stopped" disables is not read
			Set(f, "txtStopAfter", "");
			CoreTests.Get<CheckBox>(f, "cbSyncSignals").Checked = true;
			ClickOK(f);

			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal(10, Doc.Settings.ScanMin);
			Assert.Equal(1000, Doc.Settings.ScanMax);
			Assert.Equal(5, Doc.Settings.Steps);
			Assert.Equal(50, Doc.Settings.ApplymV);
			// 2 between starts, in hours, is 2 × 3600 = 7200 seconds.
			Assert.Equal(7200, Doc.Settings.Repeats.SecondsBetweenStarts);
			Assert.True(Doc.Settings.Repeats.Infinite);
			Assert.True(Doc.Settings.SyncSignals);
			f.Close();
		}

		[Theory]
		[InlineData("1000", "10", "10")]        // ScanMin not below ScanMax
		[InlineData("0.1", "100000", "20")]     // 121 steps, more than a sweep takes
		[InlineData("1", "abc", "10")]          // not a number
		public void HardwareSetupRefusesAScanItCannotRun(string min, string max, string steps)
		{
			new Doc();
			string before = AsXml(Doc.Settings);
			HardwareSetup f = new HardwareSetup(Doc.Settings, false);
			f.Show();
			Set(f, "txtScanMin", min);
			Set(f, "txtScanMax", max);
			Set(f, "txtSteps", steps);
			// Stop After is filled in so that only the scan fields can cause the refusal.
			Set(f, "txtStopAfter", "3");
			ClickOK(f);

			// On a refusal the dialog result is not OK, and the dialog stays open until the test
			// closes it.
			Assert.NotEqual(DialogResult.OK, f.DialogResult);
			Assert.Equal(before, AsXml(Doc.Settings));
			f.Close();
		}

		[Fact]
		public void HardwareSetupWhileScanningChangesOnlyTheRepeats()
		{
			new Doc();
			HardwareSetup f = new HardwareSetup(Doc.Settings, true);
			f.Show();
			// While scanning, the scan group is disabled, so the 500 typed into txtScanMin is
			// ignored: ScanMin stays at the default 1 and only Stop After is written.
			Assert.False(CoreTests.Get<GroupBox>(f, "gbScan").Enabled);
			Set(f, "txtScanMin", "500");
			Set(f, "txtStopAfter", "3");
			ClickOK(f);

			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal(1, Doc.Settings.ScanMin);
			Assert.Equal(3, Doc.Settings.Repeats.StopAfter);
			f.Close();
		}

		[Fact]
		public void SelectModelOKRefitsTheSampleWithTheChosenCircuit()
		{
			Doc doc = CoreTests.FittedSample();
			SelectModel f = new SelectModel(Doc.Settings);
			f.Show();
			// The list box follows the order of Circuits.Choices, so the QCRQR index is looked up
			// there.
			CoreTests.Get<ListBox>(f, "lbCircuits").SelectedIndex = Array.FindIndex(Circuits.Choices, c => c.Name == "QCRQR");
			ClickOK(f);
			Assert.Equal(DialogResult.OK, f.DialogResult);
			f.Close();

			// As Form1.ModelSelect does after OK
			doc.ModelChanged();
			CoreTests.FitAll(doc);

			Assert.Equal("QCRQR", Doc.Settings.Model);
			// The new circuit adds Rn columns, and every sweep gets a fitted value in Rn1.
			Assert.Contains("Rn1", Columns(doc));
			foreach (Sweep s in doc.Data.Sweeps)
			{
				Assert.IsType<QCRQR>(s.Wells[0].M);
				Assert.NotEqual("—", s.ResultsTabEntry[doc.ResultsTab.Columns.Cast<DataColumn>().First(c => c.ColumnName.StartsWith("Rn1")).ColumnName]);
			}
		}

		[Fact]
		public void SelectModelKeepsAnAnalysedLimitWhileItIsOff()
		{
			new Doc();
			Doc.Settings.AnalyseMin = true;
			Doc.Settings.AnalyseFMinValue = 3;

			SelectModel f = new SelectModel(Doc.Settings);
			f.Show();
			CoreTests.Get<CheckBox>(f, "cbAnalyseMin").Checked = false;
			ClickOK(f);
			f.Close();
			// Unticking the box sets the limit in use to 0 but keeps the value 3 stored, so the
			// text box shows it again and ticking it restores the limit.
			Assert.Equal(0, Doc.Settings.AnalyseFMin);

			f = new SelectModel(Doc.Settings);
			f.Show();
			Assert.Equal("3", CoreTests.Get<TextBox>(f, "txtAnalyseMin").Text);
			CoreTests.Get<CheckBox>(f, "cbAnalyseMin").Checked = true;
			ClickOK(f);
			f.Close();
			Assert.Equal(3, Doc.Settings.AnalyseFMin);
		}

		[Fact]
		public void ParameterSelectorChangesTheTableAndHistoryChart()
		{
			Doc doc;
			Form1 main = CoreTests.MainWindow(out doc);
			try
			{
				int cm = doc.AllMeasurements.FindIndex(m => m.Name == "Cm");
				int cs = doc.AllMeasurements.FindIndex(m => m.Name == "Cs");
				ParameterSelector f = new ParameterSelector(doc);
				f.Show();
				CheckBox[,] show = CoreTests.Get<CheckBox[,]>(f, "cbShow");
				// cbShow is indexed by measurement and by display kind (table or graph).
				show[cm, (int)TQSettings.GTD.Table].Checked = false;
				show[cm, (int)TQSettings.GTD.Graph].Checked = false;
				show[cs, (int)TQSettings.GTD.Table].Checked = true;
				CoreTests.Get<CheckBox[]>(f, "cbWells")[1].Checked = false;
				CoreTests.Get<RadioButton>(f, "rbByWell").Checked = true;
				ClickOK(f);
				f.Close();

				Assert.True(doc.Dirty);
				// With well 2 unticked and columns grouped by well, the table becomes Time, Time,
				// then Cs and Rm for well 1 and then for well 3; Cm is hidden from the table.
				Assert.Equal(new[] { "Time", "Time", "Cs1", "Rm1", "Cs3", "Rm3" }, Columns(doc).Take(6));
				Assert.DoesNotContain("Cm1", Columns(doc));
				Assert.DoesNotContain("Rm2", Columns(doc));
				DataGridView grid = CoreTests.Get<DataGridView>(main, "dgvResults");
				Assert.Equal(Columns(doc), grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName.Split('\n')[0]));

				string[] series = CoreTests.Get<Chart>(main, "historyChart").Series.Select(s => s.Name).ToArray();
				Assert.Contains("Rm1", series);
				Assert.DoesNotContain("Cm1", series);
				Assert.DoesNotContain("Rm2", series);
				// The selector marked the document dirty; the flag is cleared before the main
				// window is closed.
				doc.SetDirty(false);
			}
			finally
			{
				CoreTests.Close(main);
			}
		}

		[Fact]
		public void ChartSetupOKRedrawsTheHistoryChart()
		{
			Doc doc;
			Form1 main = CoreTests.MainWindow(out doc);
			try
			{
				ChartSetup f = new ChartSetup(Doc.Settings);
				f.Show();
				CoreTests.Get<CheckBox>(f, "cbAutoMainLeft").Checked = false;
				// "5k" and "1k" are read as 5000 and 1000, which the axis limits show below.
				Set(f, "cbMainLeftMax", "5k");
				Set(f, "cbMainLeftMin", "1k");
				CoreTests.Get<CheckBox>(f, "cbMainGridLinesX").Checked = false;
				CoreTests.Get<RadioButton>(f, "rbPhaseGOF").Checked = true;
				ClickOK(f);
				Assert.Equal(DialogResult.OK, f.DialogResult);
				f.Close();

				// As Form1's Setup > Graphs ends
				doc.RecalculateAndRefill(false);

				ChartArea area = CoreTests.Get<Chart>(main, "historyChart").ChartAreas[0];
				Assert.Equal(5000, area.AxisY.Maximum);
				Assert.Equal(1000, area.AxisY.Minimum);
				Assert.False(area.AxisX.MajorGrid.Enabled);
				Assert.Equal(TQSettings.GOFType.Phase, Doc.Settings.PrimaryGOF);
			}
			finally
			{
				CoreTests.Close(main);
			}
		}

		[Fact]
		public void DefaultSettingsAreWhatFileNewStartsFrom()
		{
			// The default settings path is kept so the finally block can delete the file, and the
			// saved defaults do not carry over into later tests.
			string file = TQSettings.DefaultSettingsFile();
			try
			{
				Doc doc = new Doc();
				Doc.Settings.Steps = 7;
				Doc.Settings.Model = "QCR";
				DefaultSettings f = new DefaultSettings(doc);
				f.Show();
				// Save writes the current settings as the defaults, so the New below starts from 7
				// steps and the QCR model with its Qs measurement, not from the 3 set just before.
				CoreTests.Get<Button>(f, "bnSave").PerformClick();

				Doc.Settings.Steps = 3;
				doc.New(false);
				Assert.Equal(7, Doc.Settings.Steps);
				Assert.Contains(doc.AllMeasurements, m => m.Name == "Qs");

				f = new DefaultSettings(doc);
				f.Show();
				// Restore returns to the built-in defaults, the same values a new TQSettings has.
				CoreTests.Get<Button>(f, "bnRestore").PerformClick();
				doc.New(false);
				Assert.Equal(new TQSettings().Steps, Doc.Settings.Steps);
				Assert.Equal("CCR", Doc.Settings.Model);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			About f = new About();
			f.Show();
			// Some top-level control of the About form shows the exact string from
			// Helper.VerString.
			Assert.Contains(f.Controls.Cast<Control>(), c => c.Text == Helper.VerString());
			Assert.NotNull(f.Icon);
			f.Close();
		}
	}
}
