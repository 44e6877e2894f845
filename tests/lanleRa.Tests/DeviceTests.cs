using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using lanleRa.Forms;
using Xunit;

namespace lanleRa.Tests
{
	public class DeviceTests
	{
		/// <summary>
		/// Form1's timer: take what the device sent until the condition holds
		/// </summary>
		static void Pump(Device dev, Func<bool> until, int seconds = 30)
		{
			// The condition is checked before the deadline, so a condition that already holds
			// returns without processing anything; past the deadline the Assert fails the test
			// instead of looping forever.
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!until())
			{
				Assert.True(DateTime.Now < end, "timed out waiting for the device");
				dev.DoSerialProcessing();
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Clicks a button of the next message box, as the user would
		/// </summary>
		internal static void Answer(string button)
		{
			// Start this before the call that opens the box: the timer keeps ticking inside the
			// modal loop every 50 ms until a modal form shows a button whose Text equals the
			// argument exactly, "&" mnemonics included.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer() { Interval = 50 };
			t.Tick += (sender, e) =>
			{
				Button b = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(x => x.Text == button && x.FindForm().Modal);
				if (b != null)
				{
					// The timer is disposed before the click, so it fires once and cannot hit a
					// button on a later box.
					t.Dispose();
					b.PerformClick();
				}
			};
			t.Start();
		}

		static Device Connect(Doc doc, DeviceStandIn standIn)
		{
			doc.COMPort = standIn.Port;
			Device dev = new Device(doc);
			Assert.True(dev.GetVersionAndSerial());
			Pump(dev, () => dev.VersionInfo != null && dev.InternalSerial != "Unknown");
			return dev;
		}

		[Fact]
		public void ASweepOfEightWellsIsFittedIntoAResultsRow()
		{
			using (DeviceStandIn standIn = new DeviceStandIn())
			{
				Doc doc = new Doc();
				Device dev = Connect(doc, standIn);
				Assert.Equal(17, dev.VersionInfo.Code);
				bool complete = false;
				// ScanComplete is raised from DoSerialProcessing, so it can only arrive during
				// Pump.
				dev.ScanComplete += () => complete = true;
				try
				{
					Assert.True(dev.DoScan());
					Pump(dev, () => complete);
				}
				finally
				{
					dev.Disconnect();
				}

				// Every well's frequencies must be the calculated steps rounded to three decimals,
				// in the same order.
				double[] steps = Device.CalculateSteps(Doc.Settings.ScanMin, Doc.Settings.ScanMax, Doc.Settings.Steps);
				Sweep s = Assert.Single(doc.Data.Sweeps);
				Assert.Equal("EVP231-0417", s.HardwareInternalSerial);
				foreach (Sweep.Well w in s.Wells)
				{
					Assert.Equal(steps.Select(f => Math.Round(f, 3)), w.Readings.Select(r => r.F));
				}

				CoreTests.FitAll(doc);
				Assert.Equal(1, doc.ResultsTab.Rows.Count);
				Assert.All(s.Wells, w => Assert.True(Doc.Settings.GOFOK(w.Stats)));
				// The first well of the stand-in has a membrane of 1 MΩ and 10 nF
				Assert.InRange(s.Wells[0].M.Parameters["Rm"].Value, 0.9e6, 1.1e6);
				Assert.InRange(s.Wells[0].M.Parameters["Cm"].Value, 9e-9, 11e-9);
				// The results column name is the label, a newline and the unit; Rm is shown in kΩ
				// with two decimals, e.g. 1e6 Ω becomes "1000.00".
				Assert.Equal((s.Wells[0].M.Parameters["Rm"].Value / 1000).ToString("F2"), s.ResultsTabEntry["Rm1\nkΩ"]);
			}
		}

		[Fact]
		public void BiasControlSetsTheBiasAndShowsTheLiveReadings()
		{
			using (DeviceStandIn standIn = new DeviceStandIn())
			{
				Doc doc = new Doc();
				Device dev = Connect(doc, standIn);
				BiasControl f = new BiasControl(dev, doc);
				try
				{
					// Typing into txtOffset and clicking bnSetNow must update both the saved
					// setting and the offset last sent to the device.
					f.Show();
					f.Controls.Find("txtOffset", true)[0].Text = "250";
					((Button)f.Controls.Find("bnSetNow", true)[0]).PerformClick();
					Assert.Equal(250, Doc.Settings.Offset);
					Assert.Equal(250, dev.LastOffset);

					DataGridView grid = (DataGridView)f.Controls.Find("dataGridView1", true)[0];
					Func<int, string> cell = n => grid.Rows[0].Cells[n].Value as string;
					// Cell 0 and cell 1 start empty or "0", so waiting for a non-zero string in
					// both proves that live readings arrived.
					Pump(dev, () => cell(0) != null && cell(0) != "0" && cell(1) != null && cell(1) != "0");
					Assert.InRange(double.Parse((string)grid.Rows[0].Cells[0].Value), 249, 251);
					// 250 mV across well 1's 50 MΩ leak and 1 MΩ membrane: about 5 nA
					Assert.InRange(double.Parse((string)grid.Rows[0].Cells[1].Value), 4, 6);

					// A close that is cancelled at the prompt keeps the live readings
					f.Controls.Find("txtOffset", true)[0].Text = "300";
					// The offset text now differs from the applied 250, so Close raises a prompt;
					// Answer is set up first so its timer clicks Cancel on that prompt.
					Answer("Cancel");
					f.Close();
					Assert.True(f.Visible);
					// Clearing cell 0 and pumping until it is refilled shows that the readings
					// still update after the cancelled close.
					grid.Rows[0].Cells[0].Value = null;
					Pump(dev, () => cell(0) != null);
				}
				finally
				{
					// Closes without asking to apply the edit
					f.Controls.Find("bnSetNow", true)[0].Enabled = false;
					f.Close();
				}

				// A saved bias beyond this instrument's maximum only clamps the slider
				Doc.Settings.Offset = dev.BiasMax + 500;
				using (BiasControl g = new BiasControl(dev, doc))
				{
					// A TrackBar throws ArgumentOutOfRangeException for a Value outside
					// Minimum..Maximum, so constructing the form at all shows the value was
					// clamped before it was assigned.
					Assert.Equal(dev.BiasMax, ((TrackBar)g.Controls.Find("trackBar1", true)[0]).Value);
				}
				dev.Disconnect();
			}
		}

		[Fact]
		public void AnUnpluggedInstrumentIsReportedAsOneThatDoesNotAnswer()
		{
			Doc doc = new Doc();
			Device dev;
			using (DeviceStandIn standIn = new DeviceStandIn())
			{
				dev = Connect(doc, standIn);
			}
			// As Form1.PromptTimeout: stop, disconnect and tell the user
			bool reported = false;
			dev.PromptTimeout += () => { dev.AbortOperation(); dev.Disconnect(); reported = true; };
			dev.SetFrequency(100);
			Pump(dev, () => reported);
		}

		[Fact]
		public void DoScanRefusesMoreThan64Steps()
		{
			using (DeviceStandIn standIn = new DeviceStandIn())
			{
				Doc doc = new Doc();
				Device dev = Connect(doc, standIn);
				Doc.Settings.Steps = 20;
				// 20 steps per decade over the default four-decade range gives 4 × 20 + 1 = 81
				// frequencies, more than DoScan accepts.
				Assert.Equal(81, Device.CalculateSteps(Doc.Settings.ScanMin, Doc.Settings.ScanMax, 20).Length);
				Assert.False(dev.DoScan());
				Assert.Equal("Too many frequencies/steps", dev.LastError);
				dev.Disconnect();
			}
		}

		[Fact]
		public void CalculateStepsKeepsAwayFromMainsAndIsCapped()
		{
			// 1 to 10000 Hz is four decades at 10 steps each: 40 intervals, so 41 frequencies.
			double[] steps = Device.CalculateSteps(1, 10000, 10);
			Assert.Equal(41, steps.Length);
			Assert.Equal(1, steps[0]);
			Assert.Equal(10000, steps.Last());
			// 50.1 Hz moves to 55 Hz, 39.8 stays, 100 Hz becomes 95
			Assert.Contains(55, steps);
			Assert.Contains(95, steps);
			for (int h = 1; h < 10; h++)
			{
				// Every 50 Hz and 60 Hz harmonic up to the ninth must be 5 Hz or more from every
				// step; 55 Hz is exactly 5 Hz from both 50 and 60, so it passes the strict test.
				Assert.DoesNotContain(steps, f => Math.Abs(f - 50 * h) < 5 || Math.Abs(f - 60 * h) < 5);
			}
			// A step within 1% of fMax ends the list at fMax
			Assert.Equal(new double[] { 1, 10.05 }, Device.CalculateSteps(1, 10.05, 1));
			// 0.001 Hz to 1e9 Hz is twelve decades, which would give 121 frequencies at 10 per
			// decade; the list is cut to 100.
			Assert.Equal(100, Device.CalculateSteps(0.001, 1e9, 10).Length);
			// A step exactly on a harmonic moves too
			Assert.Equal(new double[] { 1, 10, 95 }, Device.CalculateSteps(1, 100, 1));
		}

		[Fact]
		public void LineParsersDropMalformedLines()
		{
			// No window has joined this Doc yet
			Doc doc = new Doc();
			// No port is opened here; lines are planted through reflection in the private LineIn
			// field, and DoSerialProcessing parses them as if they had been received.
			Device dev = new Device(doc) { Scanning = true };
			int results = 0, offsets = 0, tests = 0;
			dev.ResultLine += (well, f, mv, z, ph, gain, snr, sig, off, range) => results++;
			dev.OffsetNow += mv => offsets++;
			dev.SelftestDataLine += (ch, gain, f, ph, mag) => tests++;
			string good = "1 1000.000 Hz 10.00 mV Z 21.612 deg 510.62 ohms 1 gain 74.6 dB 78.32 s% 0.000 o% OK";
			FieldInfo lineIn = typeof(Device).GetField("LineIn", BindingFlags.NonPublic | BindingFlags.Instance);
			// Each line spoils one field: the phase unit, the status word, a trailing token, Z,
			// the frequency, or a missing status, an OFFSETNOW without its unit or with no number,
			// and a TEST line. None of them may add a sweep or raise an event.
			lineIn.SetValue(dev, string.Join("\r\n",
				"SWEEP " + good.Replace("deg", "rad"),
				"SWEEP " + good.Replace("OK", "R?"),
				"SWEEP " + good + " extra",
				"SWEEP " + good.Replace("510.62", "x"),
				"R " + good.Replace("1000.000", "f"),
				"R " + good.Replace(" OK", ""),
				"OFFSETNOW 250.01",
				"OFFSETNOW x mV",
				"TEST 1 100.000 Hz 10.00 mV Z 0.227 deg mag 10000.67 ohms gain 10 55.3 dB 39.98 s% 0.007 err% OK",
				"") );
			dev.DoSerialProcessing();
			Assert.Empty(doc.Data.Sweeps);
			Assert.Equal(0, results);
			Assert.Equal(0, offsets);
			Assert.Equal(0, tests);

			// The well-formed lines, in the same framing, must add exactly one sweep and raise one
			// ResultLine and one OffsetNow.
			lineIn.SetValue(dev, "SWEEP " + good + "\r\nR " + good + "\r\nOFFSETNOW 250.01 mV\r\n");
			dev.DoSerialProcessing();
			Sweep s = Assert.Single(doc.Data.Sweeps);
			Assert.Equal(510.62, s.Wells[0].Readings[0].Measured.Z, 6);
			Assert.Equal(21.612, s.Wells[0].Readings[0].Measured.PhaseDeg, 6);
			Assert.Equal(1, results);
			Assert.Equal(1, offsets);

			// Dot decimals read the same on a PC whose culture writes a decimal comma
			double f = 0, z = 0, waveF = 0;
			double[] wave = null;
			dev.ResultLine += (well, freq, mv, zz, ph, gain, snr, sig, off, range) => { f = freq; z = zz; };
			dev.WaveResult += (well, data, shift, padj, tA, tB, pres, ph, ares, mag, gainnum, gainf, mv, freq) => { wave = data; waveF = freq; };
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// In de-DE the dot is a group separator, so a culture-bound parse would read 1000.000
			// as 1000000; the culture is restored in finally so later code on this thread is
			// unaffected.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// In the WAVE line, "n 3" is followed by three samples up to "|", and the named
				// fields come after that.
				lineIn.SetValue(dev, "R " + good + "\r\n" +
					"WAVE well 1 n 3 1.5 -2.25 0.5 | shift 1 padj 0.250 tA 0.0000 tB 0.9400 pres 120.000 phase 21.612 ares 0.00488 mag 510.62 gainnum 2 gainf 10 mV 10.00 f 1000.000\r\n");
				dev.DoSerialProcessing();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			Assert.Equal(1000, f);
			Assert.Equal(510.62, z);
			Assert.Equal(new double[] { 1.5, -2.25, 0.5 }, wave);
			Assert.Equal(1000, waveF);
		}
	}
}
