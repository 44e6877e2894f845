using System;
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
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!until())
			{
				Assert.True(DateTime.Now < end, "timed out waiting for the device");
				dev.DoSerialProcessing();
				Application.DoEvents();
				Thread.Sleep(10);
			}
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
				Doc doc = CoreTests.NewDoc();
				Device dev = Connect(doc, standIn);
				Assert.Equal(17, dev.VersionInfo.Code);
				bool complete = false;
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
				Assert.Equal((s.Wells[0].M.Parameters["Rm"].Value / 1000).ToString("F2"), s.ResultsTabEntry["Rm1\nkΩ"]);
			}
		}

		[Fact]
		public void BiasControlSetsTheBiasAndShowsTheLiveReadings()
		{
			using (DeviceStandIn standIn = new DeviceStandIn())
			{
				Doc doc = CoreTests.NewDoc();
				Device dev = Connect(doc, standIn);
				BiasControl f = new BiasControl(dev, doc);
				try
				{
					f.Show();
					f.Controls.Find("txtOffset", true)[0].Text = "250";
					((Button)f.Controls.Find("bnSetNow", true)[0]).PerformClick();
					Assert.Equal(250, Doc.Settings.Offset);
					Assert.Equal(250, dev.LastOffset);

					DataGridView grid = (DataGridView)f.Controls.Find("dataGridView1", true)[0];
					Func<int, string> cell = n => grid.Rows[0].Cells[n].Value as string;
					Pump(dev, () => cell(0) != null && cell(0) != "0" && cell(1) != null && cell(1) != "0");
					Assert.InRange(double.Parse((string)grid.Rows[0].Cells[0].Value), 249, 251);
					// 250 mV across well 1's 50 MΩ leak and 1 MΩ membrane: about 5 nA
					Assert.InRange(double.Parse((string)grid.Rows[0].Cells[1].Value), 4, 6);
				}
				finally
				{
					f.Close();
					dev.Disconnect();
				}
			}
		}

		[Fact]
		public void AnUnpluggedInstrumentIsReportedAsOneThatDoesNotAnswer()
		{
			Doc doc = CoreTests.NewDoc();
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
				Doc doc = CoreTests.NewDoc();
				Device dev = Connect(doc, standIn);
				Doc.Settings.Steps = 20;
				Assert.Equal(81, Device.CalculateSteps(Doc.Settings.ScanMin, Doc.Settings.ScanMax, 20).Length);
				Assert.False(dev.DoScan());
				Assert.Equal("Too many frequencies/steps", dev.LastError);
				dev.Disconnect();
			}
		}

		[Fact]
		public void CalculateStepsKeepsAwayFromMainsAndIsCapped()
		{
			double[] steps = Device.CalculateSteps(1, 10000, 10);
			Assert.Equal(41, steps.Length);
			Assert.Equal(1, steps[0]);
			Assert.Equal(10000, steps.Last());
			// 50.1 Hz moves to 55 Hz, 39.8 stays, 100 Hz becomes 95
			Assert.Contains(55, steps);
			Assert.Contains(95, steps);
			for (int h = 1; h < 10; h++)
			{
				Assert.DoesNotContain(steps, f => Math.Abs(f - 50 * h) < 5 || Math.Abs(f - 60 * h) < 5);
			}
			// A step within 1% of fMax ends the list at fMax
			Assert.Equal(new double[] { 1, 10.05 }, Device.CalculateSteps(1, 10.05, 1));
			Assert.Equal(100, Device.CalculateSteps(0.001, 1e9, 10).Length);
		}

		[Fact]
		public void LineParsersDropMalformedLines()
		{
			Doc doc = CoreTests.NewDoc();
			Device dev = new Device(doc) { Scanning = true };
			int results = 0, offsets = 0, tests = 0;
			dev.ResultLine += (well, f, mv, z, ph, gain, snr, sig, off, range) => results++;
			dev.OffsetNow += mv => offsets++;
			dev.SelftestDataLine += (ch, gain, f, ph, mag) => tests++;
			string good = "1 1000.000 Hz 10.00 mV Z 21.612 deg 510.62 ohms 1 gain 74.6 dB 78.32 s% 0.000 o% OK";
			FieldInfo lineIn = typeof(Device).GetField("LineIn", BindingFlags.NonPublic | BindingFlags.Instance);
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

			lineIn.SetValue(dev, "SWEEP " + good + "\r\nR " + good + "\r\nOFFSETNOW 250.01 mV\r\n");
			dev.DoSerialProcessing();
			Sweep s = Assert.Single(doc.Data.Sweeps);
			Assert.Equal(510.62, s.Wells[0].Readings[0].Measured.Z, 6);
			Assert.Equal(21.612, s.Wells[0].Readings[0].Measured.PhaseDeg, 6);
			Assert.Equal(1, results);
			Assert.Equal(1, offsets);
		}
	}
}
