/*
 * Tests for the firmware update, self-test, diagnostics and plate windows, run against a
 * DeviceStandIn or against a socat pseudo-terminal that runs a shell script as the device. The
 * helpers write Intel HEX temp files, drive the Update dialog through its controls, and loop on a
 * condition while pumping window messages and the device's port. The upload test compares the
 * image CRC that the device side writes with one rebuilt by HEXProgram. The scripted uploads reply
 * with chosen bytes to reach the updater's device-error, timeout and close-during-upload paths.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using lanleRa.Firmware;
using lanleRa.Forms;
using Xunit;

namespace lanleRa.Tests
{
	public class DeviceDialogTests
	{
		/// <summary>
		/// First direct child of the form of type T, optionally with exactly this Text; First
		/// throws when nothing matches, so a renamed control fails the test.
		/// </summary>
		static T Find<T>(Form f, string text = null) where T : Control
		{
			return f.Controls.OfType<T>().First(c => text == null || c.Text == text);
		}

		/// <summary>
		/// Pumps the window messages, and the device's port as Form1's timer does, until done
		/// </summary>
		static void Until(Func<bool> done, Device dev = null)
		{
			// Every pass checks the 30-second deadline before sleeping, so a condition that never
			// holds fails with "timed out".
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out");
				if (dev != null)
				{
					dev.DoSerialProcessing();
				}
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// An Intel HEX file of the given blocks (address, data), 16 bytes a record
		/// </summary>
		static string HexFile(params Tuple<uint, byte[]>[] blocks)
		{
			StringBuilder sb = new StringBuilder();
			// A record is byte count, 16-bit offset high byte first, type and data, then the two's
			// complement of their byte sum; the end record 00 00 00 01 sums to 1, giving
			// ":00000001FF".
			Action<uint, int, byte[]> record = (offset, type, data) =>
			{
				byte[] b = new byte[] { (byte)data.Length, (byte)(offset >> 8), (byte)offset, (byte)type }.Concat(data).ToArray();
				sb.Append(":" + string.Concat(b.Select(x => x.ToString("X2"))) + ((byte)-b.Sum(x => x)).ToString("X2") + "\r\n");
			};
			foreach (Tuple<uint, byte[]> block in blocks)
			{
				// Type 4 gives the upper 16 address bits, e.g. 0x00082000 yields 00 08.
				record(0, 4, new byte[] { (byte)(block.Item1 >> 24), (byte)(block.Item1 >> 16) });
				for (int i = 0; i < block.Item2.Length; i += 16)
				{
					// Data records carry the low 16 address bits; 2600 bytes make 162 full records
					// and one of 8 bytes.
					record((uint)(block.Item1 + i) & 0xFFFF, 0, block.Item2.Skip(i).Take(16).ToArray());
				}
			}
			// Type 1 marks the end of the file.
			record(0, 1, new byte[0]);
			string file = Path.GetTempFileName();
			File.WriteAllText(file, sb.ToString());
			return file;
		}

		/// <summary>
		/// A fixed seed gives the same data on every run.
		/// </summary>
		static byte[] Bytes(int n, int seed)
		{
			byte[] b = new byte[n];
			new Random(seed).NextBytes(b);
			return b;
		}

		/// <summary>
		/// Chooses the file in the firmware dialog, clicks Update and waits for the message; with
		/// closeWhen, closes the dialog during the upload once that holds
		/// </summary>
		static Label RunUpdate(Update f, string hexFile, Func<bool> closeWhen = null)
		{
			f.Show();
			Find<TextBox>(f).Text = hexFile;
			Button update = Find<Button>(f, "&Update");
			update.PerformClick();
			if (closeWhen != null)
			{
				// Waits for closeWhen before closing, so the close lands mid-upload.
				Until(closeWhen);
				f.Close();
			}
			// Update is enabled again when the upload ends, and the message is the last label.
			Until(() => update.Enabled);
			return f.Controls.OfType<Label>().Last();
		}

		/// <summary>
		/// Opens the firmware dialog on a device that answers the version and then runs the given
		/// shell lines for the upload
		/// </summary>
		static void FakeUpload(string upload, Action<Update> test)
		{
			string script = Path.GetTempFileName();
			File.WriteAllText(script,
				"while read -r l; do case \"$l\" in _firmware32*) break;; version*) printf 'Version evverenPod 17 2.3.1\\r\\n';; esac; done\n" + upload + "\n");
			// The process id keeps concurrent runs on separate port links.
			string port = Path.Combine(Path.GetTempPath(), "fakepod" + Process.GetCurrentProcess().Id);
			// socat makes a raw, non-echoing pseudo-terminal linked at port, with bash's input and
			// output on it.
			Process socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + port + ",raw,echo=0 EXEC:'bash " + script + "'") { UseShellExecute = false });
			try
			{
				// The link appears only once socat is ready, so the dialog must not open the port
				// earlier.
				Until(() => File.Exists(port));
				using (Update f = new Update(port))
				{
					test(f);
				}
			}
			finally
			{
				// The scripts end in sleep 5 and may still be running, so socat is killed and then
				// waited for.
				if (!socat.HasExited)
				{
					socat.Kill();
				}
				socat.WaitForExit();
			}
		}

		[Fact]
		public void FirmwareUploadReachesTheDeviceIntact()
		{
			Tuple<uint, byte[]> low = Tuple.Create(0x00080000u, Bytes(2600, 1));
			// 0x80000 + 2600 ends at 0x80A28, short of 0x82000, so the file holds two separate
			// blocks.
			Tuple<uint, byte[]> high = Tuple.Create(0x00082000u, Bytes(64, 2));
			string hex = HexFile(low, high);
			string crcFile = Path.GetTempFileName();
			using (DeviceStandIn d = new DeviceStandIn("EVVERENPOD_IMAGE_CRC_FILE=" + crcFile))
			using (Update f = new Update(d.Port))
			{
				// The fourth label shows the version reply, as firmware and hardware.
				Assert.Equal("17 (hardware 2.3.1)", f.Controls.OfType<Label>().ElementAt(3).Text);
				Label message = RunUpdate(f, hex);

				Assert.StartsWith("Update data sent", message.Text);
				Assert.NotEqual(Color.Red, message.ForeColor);
				Assert.Equal(100, Find<ProgressBar>(f).Value);
			}

			// Blocks are added in reverse order; the image lays them out by ascending address, as
			// the layout test shows, so the CRC at bytes 4 to 7 must equal the one the device
			// computed.
			HEXProgram p = new HEXProgram(Update.Signature);
			p.AddBlock(high.Item1, high.Item2);
			p.AddBlock(low.Item1, low.Item2);
			p.CreateImage();
			Assert.Equal(BitConverter.ToUInt32(p.Image, 4), uint.Parse(File.ReadAllText(crcFile).Trim(), NumberStyles.HexNumber));
		}

		[Fact]
		public void UpdaterReportsTheDevicesErrorATimeoutAndAStop()
		{
			string hex = HexFile(Tuple.Create(0u, Bytes(32, 3)));
			// The device takes the first page header and then answers '!' and a line
			FakeUpload("printf '^\\x08\\x00'; head -c 3 >/dev/null; printf '!Flash erase failed\\r\\n'; sleep 5", f =>
			{
				Label message = RunUpdate(f, hex);
				Assert.StartsWith("Failed: Device error: Flash erase failed", message.Text);
				Assert.Equal(Color.Red, message.ForeColor);
			});

			// Half a page size, then nothing: the port is let go
			FakeUpload("printf '^\\x08'; sleep 5", f =>
			{
				Label message = RunUpdate(f, hex);
				Assert.StartsWith("Failed: ", message.Text);
				// After the timeout the updater's serial port must be closed.
				Assert.False(CoreTests.Get<System.IO.Ports.SerialPort>(CoreTests.Get<object>(f, "Updater"), "SerialPort").IsOpen);
			});

			// Closing the dialog while a page is stored stops the upload, and the part sent is
			// not executed
			string stored = Path.GetTempFileName(), after = Path.GetTempFileName();
			// The files are deleted so their appearance signals that the script reached that step.
			File.Delete(stored);
			File.Delete(after);
			// After '@' the script records, as hex, any byte that arrives within 3 seconds; od
			// prints nothing for none.
			FakeUpload("printf '^\\x00\\x10'; head -c 3 >/dev/null; printf '%%'; head -c 16 >/dev/null; touch " + stored +
				"; sleep 1; printf '@'; c=$(timeout 3 head -c 1 | od -An -tx1); echo \"next$c\" > " + after + "; sleep 5", f =>
			{
				Label message = RunUpdate(f, hex, () => File.Exists(stored));
				Assert.Equal(Color.Red, message.ForeColor);
				Until(() => File.Exists(after));
				// "next" with nothing after it shows that no byte followed the stop.
				Assert.Equal("next", File.ReadAllText(after).Trim());
			});
		}

		[Fact]
		public void HEXProgramMergesTouchingBlocksAndLaysOutTheImage()
		{
			HEXProgram p = new HEXProgram(0x12345678);
			p.AddBlock(0x200, new byte[] { 1, 2, 3, 4 });
			p.AddBlock(0x204, new byte[] { 5, 6 });		// ends the block
			p.AddBlock(0x1FE, new byte[] { 7, 8 });		// starts it
			p.AddBlock(0x100, new byte[] { 9 });		// a gap: a block of its own
			p.AddBlock(0x1FF, new byte[] { 10 });		// overlaps: a block of its own
			// The merged 0x1FE block, the 0x100 block and the overlapping 0x1FF block.
			Assert.Equal(3, p.Blocks.Count);
			Assert.Equal(new byte[] { 7, 8, 1, 2, 3, 4, 5, 6 }, p.Blocks[0].Data);
			Assert.Equal(0x1FEu, p.Blocks[0].Address);

			p.CreateImage();
			// Little-endian signature, then the CRC slot; then, in address order, each block's
			// address and length as 4 bytes each followed by its data; an address of FFFFFFFF with
			// length 0 ends the image.
			byte[] expected = new byte[] {
				0x78, 0x56, 0x34, 0x12, 0, 0, 0, 0,
				0x00, 0x01, 0, 0, 1, 0, 0, 0, 9,
				0xFE, 0x01, 0, 0, 8, 0, 0, 0, 7, 8, 1, 2, 3, 4, 5, 6,
				0xFF, 0x01, 0, 0, 1, 0, 0, 0, 10,
				0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0, 0 };
			// The CRC covers everything after the first 8 bytes.
			BitConverter.GetBytes(CRC32.Calc(expected, 8, expected.Length - 8)).CopyTo(expected, 4);
			Assert.Equal(expected, p.Image);
		}

		[Fact]
		public void SelfTestFillsTheRows()
		{
			Doc doc = new Doc();
			using (DeviceStandIn d = new DeviceStandIn())
			{
				doc.COMPort = d.Port;
				Device dev = new Device(doc);
				// Closed without a start, the window connects the instrument that Form1 disconnected
				using (SelfTest f = new SelfTest(dev))
				{
					f.Show();
					f.Close();
				}
				// Pumping the device lets the connect started by the closed window finish.
				Until(() => dev.VersionInfo != null, dev);
				using (SelfTest f = new SelfTest(dev))
				{
					f.Show();
					Button start = Find<Button>(f, "&Start");
					start.PerformClick();
					// Start is disabled while the test runs.
					Until(() => start.Enabled, dev);

					// The quick test: 3 frequencies on each of the 8 channels, at the 10 kΩ resistor
					DataGridView rows = Find<DataGridView>(f);
					Assert.Equal(24, rows.Rows.Count);
					// The last row is channel 8 at 10000 Ω, and its measured value must lie within
					// 1 %.
					Assert.Equal("8", rows.Rows[23].Cells[0].Value);
					Assert.Equal("10000", rows.Rows[23].Cells[2].Value);
					Assert.InRange(double.Parse((string)rows.Rows[23].Cells[4].Value, CultureInfo.InvariantCulture), 9900, 10100);
					Assert.True(Find<Button>(f, "&Export...").Enabled);
					f.Close();
				}
				dev.Disconnect();
			}
		}

		[Fact]
		public void DiagnosticsSetsReadsAndDrawsTheWave()
		{
			Doc doc = new Doc();
			using (DeviceStandIn d = new DeviceStandIn())
			{
				doc.COMPort = d.Port;
				Device dev = new Device(doc);
				Assert.True(dev.Connect());
				using (Diagnostics f = new Diagnostics(dev))
				{
					f.Show();
					Find<NumericUpDown>(f).Value = 100;
					Find<Button>(f, "&Set").PerformClick();
					Find<Button>(f, "&Read").PerformClick();
					Find<Button>(f, "&Dump Wave").PerformClick();
					Chart chart = Find<Chart>(f);
					// The eighth series fills only after the wave dump, so every series is drawn
					// once it has points.
					Until(() => chart.Series[7].Points.Count > 0, dev);

					// Every row reads back the 100 that was set.
					Assert.All(Find<DataGridView>(f).Rows.Cast<DataGridViewRow>(), r => Assert.Equal("100", r.Cells[1].Value));
					Assert.Equal(64, chart.Series[0].Points.Count);
					Assert.Contains("Test 2: ", f.Controls.OfType<Label>().Last().Text);
					f.Close();
				}
				dev.Disconnect();
			}
		}

		[Fact]
		public void PlateViewSelectsTheColumn()
		{
			Doc doc = new Doc();
			using (DeviceStandIn d = new DeviceStandIn())
			{
				doc.COMPort = d.Port;
				Device dev = new Device(doc);
				Assert.True(dev.Connect());
				// The stand-in logs each command it is given
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				// Walks up from the test output directory to the folder holding stubs/evverenPod;
				// the log is named after the port's file name.
				while (!Directory.Exists(Path.Combine(dir, "stubs", "evverenPod")))
				{
					dir = Path.GetDirectoryName(dir);
				}
				string log = Path.Combine(dir, "stubs", "evverenPod", "build", Path.GetFileName(d.Port) + ".log");
				using (Plate96 f = new Plate96(dev, doc))
				{
					f.Show();
					Find<Button>(f, "5").PerformClick();
					Find<Button>(f, "&Done").PerformClick();
					// Waits until the log shows the done command so the column command has already
					// been logged.
					Until(() => File.ReadAllText(log).Contains("> col done"), dev);
					Assert.Contains("> col 5\n", File.ReadAllText(log));
				}
				dev.Disconnect();
			}
		}
	}
}
