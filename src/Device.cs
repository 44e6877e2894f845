/*
 * Talks to the impedance instrument over a serial line. Public methods only queue commands, and a
 * background sender thread writes one queued line per device prompt. The port's data event just
 * buffers text; complete lines are parsed when DoSerialProcessing is called. Parsed replies become
 * callbacks or TPDataPoint readings in a Sweep held by Doc. DoScan builds a logarithmic frequency
 * list and, unless StopAfterSweep is set or a ScanComplete handler exists, runs again at each
 * SWEEPDONE. An optional second port raises DTR/RTS to mark a sweep's start and end.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using lanleRa.Model;

namespace lanleRa
{
	class Device
	{
		public delegate void ScanProgressDel(int percent);

		public delegate void SelftestFinishedDel();

		public delegate void SelftestLineDel(int ch, int gain, double f, double phase, double mag);

		public delegate void PromptTimeoutDel();

		public delegate void HaveVersionDel();

		/// <summary>
		/// Carries one parsed WAVE reply: the samples, then the values read after the '|' marker;
		/// see ProcessWaveResult.
		/// </summary>
		public delegate void WaveResultDel(int well, double[] data, int phaseshift, double padj, double tA, double tB, double pres, double phasedeg, double ares, double mag, int gainnum, double gainfactor, double appliedmV, double freq);

		/// <summary>
		/// Carries one parsed R reply; range is the last token passed through as text, unlike SWEEP
		/// lines where it becomes -1, 0 or 1.
		/// </summary>
		public delegate void ResultLineDel(int well, double f, double appliedmV, double Z, double phaseDeg, int gain, double snrdB, double sigPct, double offsetPct, string range);

		public delegate void OffsetNowDel(double mv);

		public delegate void ScanCompleteDel();

		/// <summary>
		/// Reply callbacks are raised from ProcessLineIn, so they run on the thread calling
		/// DoSerialProcessing while LineInLock is held.
		/// </summary>
		public ScanProgressDel ScanProgress;
		public SelftestFinishedDel SelftestFinished;
		public SelftestLineDel SelftestDataLine;
		public PromptTimeoutDel PromptTimeout;
		public HaveVersionDel HaveVersion;
		public WaveResultDel WaveResult;
		public ResultLineDel ResultLine;
		public OffsetNowDel OffsetNow;
		public ScanCompleteDel ScanComplete;
		public String LastError;
		/// <summary>
		/// Set by DoScan and cleared by AbortOperation; while false, SWEEP lines are ignored.
		/// </summary>
		public bool Scanning;

		SerialPort SerialPort;

		// A separate serial port/USB-serial adapter, connected to the DTR/RTS lines, but only used for the strobe synchronization
		SerialPort SyncPort;

		/// <summary>
		/// The sweep being filled: created on its first SWEEP reading, set back to null at
		/// SWEEPDONE, on abort and in DoScan.
		/// </summary>
		public Sweep SweepResult;

		Doc Doc;

		/// <summary>
		/// Received text not yet split into lines; appended by the data event and consumed by
		/// ProcessLineIn, both under LineInLock.
		/// </summary>
		string LineIn = "";
		object LineInLock = new object();
		object HavePromptLock = new object();
		/// <summary>
		/// Set when the unterminated buffer tail holds the prompt, cleared by the sender thread as
		/// it sends, so each queued line waits for a new prompt.
		/// </summary>
		bool HavePrompt = false;

		public int LastOffset;

		// To count progress
		int ScanSteps = 1;
		/// <summary>
		/// Readings received in the current scan, reset by DoScan; ScanSteps starts at 1 so the
		/// progress division cannot divide by zero before DoScan sets it.
		/// </summary>
		int StepCount;

		/// <summary>
		/// Lines waiting for the sender thread; created by Connect and locked on itself by
		/// producers and the consumer.
		/// </summary>
		Queue<String> SendQueue;
		/// <summary>
		/// Ends the sender loop and makes the data event ignore input; cleared by Connect, set by
		/// Disconnect.
		/// </summary>
		bool Closing;
		Thread SendThread;

		public int CurrentScanProgressPercent;

		public HWVersion VersionInfo;
		public String InternalSerial;

		/// <summary>
		/// Set on the sender thread after a prompt timeout or port failure; the next
		/// DoSerialProcessing turns it into a PromptTimeout call.
		/// </summary>
		bool PromptWarning = false;

		public DateTime LastScanStartTime;

		/// <summary>
		/// Only prepares the port at 115200 baud; the name is taken from Doc and the port opened in
		/// Connect.
		/// </summary>
		public Device(Doc doc)
		{
			Doc = doc;
			SerialPort = new SerialPort();
			SerialPort.BaudRate = 115200;
			LastError = "";
			LastOffset = 0;
		}

		/// <summary>
		/// Stores the percentage for polling and raises ScanProgress when a handler is set.
		/// </summary>
		void Progress(int pct)
		{
			CurrentScanProgressPercent = pct;
			if (ScanProgress != null)
			{
				ScanProgress(pct);
			}
		}

		/// <summary>
		/// When set, the next SWEEPDONE closes the sync port, stops via Doc and enters bias mode
		/// instead of sweeping again; DoScan clears it.
		/// </summary>
		public bool StopAfterSweep { get; set; }

		/// <summary>
		/// Firmware that is unknown or older than MinBiasControlVersion gets half the range, 500
		/// instead of 1000.
		/// </summary>
		public int BiasMax
		{
			get
			{
				// Max = 1V
				if (VersionInfo == null || VersionInfo.Code < HWVersion.MinBiasControlVersion)
				{
					return 500;
				}
				else
				{
					return 1000;
				}
			}
		}

		/// <summary>
		/// Splits the buffer at each newline, trims each line and dispatches it by its leading
		/// keyword; unmatched lines are only logged. Text after the last newline stays in LineIn
		/// for the next call, and the prompt is only looked for in that tail.
		/// </summary>
		void ProcessLineIn()
		{
			lock (LineInLock)
			{
				while (LineIn.Length > 0)
				{
					int nl = LineIn.IndexOf("\n", StringComparison.Ordinal);
					if (nl == -1)
					{
						// Example: a buffer whose tail after the last newline is "SDx> " sets
						// HavePrompt and keeps that text buffered.
						if (LineIn.Contains("SDx> "))
						{
							lock (HavePromptLock)
							{
								HavePrompt = true;
							}
						}

						break;
					}

					String s = LineIn.Substring(0, nl).Trim();

					LineIn = LineIn.Remove(0, nl + 1);

					Logger.Log("Rx:" + s);

					// Hands the finished sweep to Doc, drops the sync DTR line, then stops, leaves
					// the choice to ScanComplete, or starts the next sweep at once, so scans
					// repeat until stopped.
					if (s.StartsWith("SWEEPDONE"))
					{
						Progress(0);

						if (SweepResult != null)
						{
							Doc.SweepComplete(SweepResult);
						}

						// Drop SYNC line back to inactive 
						if (SyncPort != null)
						{
							SyncPort.DtrEnable = false;
						}
						// Cleared so the next sweep's first reading creates a new Sweep.
						SweepResult = null;

						if (StopAfterSweep)
						{
							// Sweep done, was flagged that stop when done
							if (SyncPort != null)
							{
								SyncPort.Close();
								SyncPort = null;
							}
							Logger.Log("Stopping after sweep");
							StopAfterSweep = false;
							Doc.StopThings();
							EnterBiasMode();
						}
						else if (ScanComplete != null)
						{
							ScanComplete();
						}
						else
						{
							DoScan();
						}
					}
					else if (s.StartsWith("OFFSETNOW "))
					{
						ProcessOffsetNow(s);
					}
					else if (s.StartsWith("SWEEP "))
					{
						if (!ProcessSweepLine(s))
						{
							Logger.Log("Error processing sweep line: \"" + s + "\"");
						}
					}
					else if (s.StartsWith("TEST "))
					{
						// A self-test row needs exactly 22 tokens; channel, frequency, phase,
						// magnitude and gain come from tokens 1, 2, 7, 10 and 13, and a row
						// failing any parse is dropped.
						String[] bits = s.Split(' ');

						int ch, gain;
						double f, phase, mag;

						if (bits.Length == 22 &&
							int.TryParse(bits[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out ch) &&
							int.TryParse(bits[13], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out gain) &&
							double.TryParse(bits[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) &&
							double.TryParse(bits[7], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out phase) &&
							double.TryParse(bits[10], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mag))
						{
							if (SelftestDataLine != null)
							{
								SelftestDataLine(ch, gain, f, phase, mag);
							}
						}
					}
					else if (s.StartsWith("TESTFINISHED"))
					{
						Progress(0);
						if (SelftestFinished != null)
						{
							SelftestFinished();
						}
					}
					else if (s.StartsWith("TESTPROGRESS"))
					{
						// The percentage is token 1 of exactly three tokens and goes straight to
						// ScanProgress, without updating CurrentScanProgressPercent.
						String[] bits = s.Split(' ');
						int step;
						if (bits.Length == 3 &&
							int.TryParse(bits[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out step))
						{
							ScanProgress(step);
						}
					}
					else if (s.StartsWith("Version "))
					{
						// HWVersion's Code later gates bias control in BiasMax and EnterBiasMode.
						VersionInfo = new HWVersion(s.Substring(8));
						if (HaveVersion != null)
						{
							HaveVersion();
						}
					}
					else if (s.StartsWith("Serial "))
					{
						// Stored as text and passed to Doc.NewSweep for each new sweep.
						InternalSerial = s.Substring(7);
					}
					else if (s.StartsWith("WAVE "))
					{
						ProcessWaveResult(s);
					}
					else if (s.StartsWith("R "))
					{
						ProcessResultLine(s);
					}
				}
			}
		}

		/// <summary>
		/// Expects exactly three tokens, keyword, value and unit, and passes the value to
		/// OffsetNow; any other shape or an unparsable value is ignored.
		/// </summary>
		void ProcessOffsetNow(String line)
		{
			if (OffsetNow == null) return;

			String[] bits = line.Split(' ');
			// OFFSETNOW -0.02 mV
			if (bits.Length != 3 || bits[0] != "OFFSETNOW") return;

			double dc;

			if (double.TryParse(bits[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dc))
			{
				OffsetNow(dc);
			}
		}

		/// <summary>
		/// Uses the SWEEP layout of 20 tokens (numbers at 1, 2, 4, 7, 9, 11, 13, 15, 17; range text
		/// at 19), but skips the unit checks and only forwards the values to ResultLine, storing
		/// nothing.
		/// </summary>
		void ProcessResultLine(String line)
		{
			if (ResultLine == null) return;

			String[] bits = line.Split(' ');

			if (bits.Length != 20 || bits[0] != "R")
			{
				return;
			}
			int well;
			double f, appliedmV, Z, phaseDeg, snrdB, sigPct, offsetPct;
			int gain;
			String s;

			s = bits[19];

			if (!int.TryParse(bits[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out well)) return;
			if (!double.TryParse(bits[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) return;
			if (!double.TryParse(bits[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out appliedmV)) return;
			if (!double.TryParse(bits[7], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out phaseDeg)) return;
			if (!double.TryParse(bits[9], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out Z)) return;
			if (!int.TryParse(bits[11], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out gain)) return;
			if (!double.TryParse(bits[13], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out snrdB)) return;
			if (!double.TryParse(bits[15], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sigPct)) return;
			if (!double.TryParse(bits[17], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out offsetPct)) return;

			ResultLine(well, f, appliedmV, Z, phaseDeg, gain, snrdB, sigPct, offsetPct, s);

		}

		/// <summary>
		/// Samples start at token 5 and run up to a '|' marker 25 tokens from the end; twelve
		/// values sit at even offsets 2 to 24 after it, and the channel is token 2. Example: 40
		/// tokens put the marker at 15, so tokens 5 to 14 are 10 samples and freq is token 39; with
		/// the minimum 30 tokens the sample array is empty.
		/// </summary>
		void ProcessWaveResult(String line)
		{
			if (WaveResult == null) return;

			String[] bits = line.Split(' ');

			if (bits.Length < 30)
			{
				return;
			}

			int index = bits.Length - 25;
			if (bits[index] != "|")
			{
				return;
			}

			int channel, phaseshift, gainnum;
			double padj, tA, tB, pres, phasedeg, ares, mag, gainfactor, appliedmV, freq;

			if (!int.TryParse(bits[2], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out channel)) return;
			if (!int.TryParse(bits[index + 2], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out phaseshift)) return;

			if (!double.TryParse(bits[index + 4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out padj)) return;
			if (!double.TryParse(bits[index + 6], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tA)) return;
			if (!double.TryParse(bits[index + 8], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tB)) return;
			if (!double.TryParse(bits[index + 10], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out pres)) return;
			if (!double.TryParse(bits[index + 12], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out phasedeg)) return;
			if (!double.TryParse(bits[index + 14], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ares)) return;
			if (!double.TryParse(bits[index + 16], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mag)) return;
			if (!int.TryParse(bits[index + 18], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out gainnum)) return;
			if (!double.TryParse(bits[index + 20], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out gainfactor)) return;
			if (!double.TryParse(bits[index + 22], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out appliedmV)) return;
			if (!double.TryParse(bits[index + 24], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out freq)) return;

			int npoints = index - 5;
			double[] data = new double[npoints];
			for (int i = 5; i < 5 + npoints; i++)
			{
				// One unparsable sample discards the whole reply.
				if (!double.TryParse(bits[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out data[i - 5]))
				{
					return;
				}
			}

			WaveResult(channel, data, phaseshift, padj, tA, tB, pres, phasedeg, ares, mag, gainnum, gainfactor, appliedmV, freq);
		}

		/// <summary>
		/// Runs on the port's event thread and only appends raw text; DoSerialProcessing also calls
		/// it directly with null event args.
		/// </summary>
		void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			if (Closing) return;

			lock (LineInLock)
			{
				LineIn += SerialPort.ReadExisting();
			}
		}

		/// <returns>Whether the line was read successfully</returns>
		bool ProcessSweepLine(String line)
		{
			// Readings arriving outside a scan are ignored without counting as errors.
			if (!Scanning) return true;

			String[] bits = line.Split(' ');

			if (bits.Length != 20) return false;

			int well = 0, gain = 1;
			int range = 0;  // 0=OK 1=R+ -1=R-
			double freq = 0;
			double appliedmV = 0, Zmag = 0;
			double SNRdB = -99, phaseDeg = 0, sigPct = 0, offsetPct = 0;

			// Unit tokens must sit at fixed places, e.g. "Hz" at 3 and "ohms" at 10, so each
			// number is read from the token before its unit; token 6 is not checked.
			if (bits[3] != "Hz" ||
				bits[5] != "mV" ||
				bits[8] != "deg" ||
				bits[10] != "ohms" ||
				bits[12] != "gain" ||
				bits[14] != "dB" ||
				bits[16] != "s%" ||
				bits[18] != "o%")
			{
				return false;
			}

			bool ok =
				int.TryParse(bits[1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out well) &&
				double.TryParse(bits[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out freq) &&
				double.TryParse(bits[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out appliedmV) &&
				double.TryParse(bits[7], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out phaseDeg) &&
				double.TryParse(bits[9], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out Zmag) &&
				int.TryParse(bits[11], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out gain) &&
				double.TryParse(bits[13], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out SNRdB) &&
				double.TryParse(bits[15], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sigPct) &&
				double.TryParse(bits[17], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out offsetPct);

			if (!ok) return false;

			// The range text must be one of these three; any other rejects the line.
			switch (bits[19])
			{
				case "R+":
					range = 1;
					break;

				case "R-":
					range = -1;
					break;

				case "OK":
					range = 0;
					break;

				default:
					return false;
			}

			// A sweep's first reading creates it in Doc, tagged with the version and serial read
			// earlier, and announces it.
			if (SweepResult == null)
			{
				SweepResult = Doc.NewSweep(VersionInfo, InternalSerial);
				Doc.SweepAdded(SweepResult);
			}

			// well is 1-based in the reply, so well 1 fills Wells[0]; magnitude and phase combine
			// into one complex impedance.
			SweepResult.Wells[well - 1].Readings.Add(
				new TPDataPoint
				{
					F = freq,
					Measured = Complex.FromPolarDegZ(phaseDeg, Zmag),
					AppliedmV = appliedmV,
					DCOffsetPct = offsetPct,
					Gain = gain,
					SigLevelOK = range,
					SigLevelPct = sigPct,
					SNRdb = SNRdB
				});

			// Progress reporting
			StepCount++;
			// StepCount / 8 is integer division, so progress moves only after each full group of
			// eight readings. Example: 20 frequencies and 16 readings give 100 * 2 / 20 = 10
			// percent.
			int pct = 100 * (StepCount / 8) / ScanSteps;
			Progress(pct); // Increase by 1/8 after each sweep completed 
			// Lets Doc show the partial sweep after each reading.
			Doc.SweepPartialResults(SweepResult);

			return true;
		}

		/// <summary>
		/// Logarithmically spaced frequencies from fMin to fMax, perDec steps per decade.
		/// </summary>
		public static double[] CalculateSteps(double fMin, double fMax, int perDec)
		{
			List<double> steps = new List<double>();
			// Each step multiplies f by 10^(1/perDec). Example: fMin 10, fMax 1000, perDec 2 gives
			// ratio 3.162 and points 10, 31.62, 100, 316.2, 1000; StayAway moves 100 to 95, giving
			// five values.
			double ratio = Math.Pow(10, 1 / (double)perDec);

			// Stop at 100 steps in any case, just to be safe...

			int maxSteps = 100;
			int k = 0;
			bool reachedMax = false;

			// The loop runs at least once, so at least one value is returned and at most maxSteps.
			while ((k < maxSteps) && !reachedMax)
			{
				double f = fMin * Math.Pow(ratio, k);
				k++;

				// Within 1% below fMax counts as reaching it: the point snaps to fMax and is the
				// last one, so an fMin at or above 0.99·fMax yields only fMax.
				if (f >= fMax * 0.99)
				{
					reachedMax = true;
					f = fMax; // If we're near enough, its good enough...
				}

				// If f is too close to 50 or 60 Hz, move it away a bit.
				// This is enough to fix spikes in the current, can result
				// in a slight blip but easily corrected.
				for (int i = 1; i < 10; i++)
				{
					// Harmonics 1 to 9 are checked in turn, so later checks see a value already
					// moved by earlier ones.
					f = StayAway(f, 50 * i, 5);
					f = StayAway(f, 60 * i, 5);
				}

				steps.Add(f);
			}

			return steps.ToArray();
		}

		/// <summary>
		/// If f is too close to 50 or 60, move it away so we don't get
		/// a dip in the amplitude of the current.
		/// </summary>
		private static double StayAway(double f, double from, double tol)
		{
			// A point within tol of the harmonic is placed exactly tol away, on the side set by
			// the sign of from - f: with from 50 and tol 5, 48 becomes 55 and 52 becomes 45;
			// farther points are unchanged.
			double diff = from - f;
			if (Math.Abs(diff) > tol) return f;

			// When f sits exactly on the harmonic, diff is 0 and f moves below it.
			int s = diff > 0 ? 1 : -1;

			return from + tol * s;
		}

		/// <summary>
		/// Drops queued commands, releases the sync port and writes a bare line straight to the
		/// port, bypassing queue and prompt wait, then after 100 ms queues bias-mode commands. The
		/// unfinished sweep is removed from Doc even when the port is closed.
		/// </summary>
		public void AbortOperation()
		{
			Logger.Log("AbortOperation()");

			Progress(0);

			if (SerialPort.IsOpen)
			{
				lock (SendQueue)
				{
					SendQueue.Clear();
				}
				if (SyncPort != null)
				{
					SyncPort.Close();
					SyncPort = null;
				}

				try
				{
					SerialPort.Write("\r\n");
				}
				catch (Exception e) when (e is System.IO.IOException || e is TimeoutException)
				{
					// A port that fails is closed by Disconnect.
				}
				Scanning = false;
				Thread.Sleep(100);
				EnterBiasMode();
			}

			if (SweepResult != null)
			{
				Doc.RemoveSweep(SweepResult);
			}
			SweepResult = null;
		}

		/// <summary>
		/// Connects if needed and aborts any running operation, then queues the self-test settings
		/// and the selftest command with kOhms and an optional " q"; results return as TEST,
		/// TESTPROGRESS and TESTFINISHED lines.
		/// </summary>
		public void StartSelftest(int kOhms, bool quick)
		{
			if (!SerialPort.IsOpen && !Connect()) return;

			Logger.Log("StartSelftest(" + kOhms + "," + quick + ")");

			AbortOperation();
			Thread.Sleep(100);

			SendLine("settle 0.5");
			SendLine("sweeptime 0.5");
			SendLine("offset 0");
			SendLine("selftest " + kOhms.ToString(System.Globalization.CultureInfo.InvariantCulture) + (quick ? " q" : ""));
			Logger.Log("StartSelftest() done");
		}

		/// <summary>
		/// Clears the stored version and serial and only queues the request; the answer arrives
		/// later as Version and Serial lines, and HaveVersion signals it. True means queued, not
		/// answered.
		/// </summary>
		public bool GetVersionAndSerial()
		{
			Logger.Log("GetVersionAndSerial()");

			VersionInfo = null;
			InternalSerial = "Unknown";

			if (!SerialPort.IsOpen && !Connect())
			{
				// Appends to the message Connect left in LastError.
				LastError += " : Couldn't connect";
				Logger.Log(LastError);
				return false;
			}

			SendLine("version");

			return true;

		}

		/// <summary>
		/// Connects if needed, raises the sync lines, checks the well list, then queues the scan
		/// settings and one "sweep" line listing every frequency. ProcessLineIn calls it again at
		/// each SWEEPDONE while scans repeat.
		/// </summary>
		public bool DoScan()
		{
			Logger.Log("DoScan()");

			if (!SerialPort.IsOpen && !Connect())
			{
				LastError += " : Couldn't connect";
				Logger.Log(LastError);
				return false;
			}

			if (Doc.Settings.SyncSignals)
			{
				if (SyncPort == null)
				{
					SyncPort = new SerialPort();
					SyncPort.PortName = Doc.Settings.SyncCOMPort;
					SyncPort.Open();
				}
				// Because we're using the ACKKNOWLEDGE pin, we have to pull it low in order to take it high, it's
				// deliberately set high by the sweepgen firmware already to pull down the resistors floating on the
				// input.  But this handshake only works if it gets edges.
				SyncPort.DtrEnable = true;
				// RTS is high for 100 ms and then low, giving the edge described above, while DTR
				// stays high until SWEEPDONE or a stop.
				SyncPort.RtsEnable = true;
				Thread.Sleep(100);
				SyncPort.RtsEnable = false;
			}

			// Get wells list
			String wells = Doc.WellList(true);

			if (wells == null)
			{
				// The sync signal raised above goes down again, as AbortOperation does.
				if (SyncPort != null)
				{
					SyncPort.Close();
					SyncPort = null;
				}
				LastError = "No wells selected in configuration";
				Logger.Log(LastError);
				return false;
			}

			Scanning = true;
			LastScanStartTime = DateTime.Now;
			ScanSettingsInit();
			StopAfterSweep = false;

			CurrentScanProgressPercent = 0;


			StringBuilder sb = new StringBuilder(1024);
			sb.Append("sweep");

			double[] freqs = CalculateSteps(Doc.Settings.ScanMin, Doc.Settings.ScanMax, Doc.Settings.Steps);
			// ScanSteps feeds the percentage in ProcessSweepLine; StepCount restarts for this
			// sweep.
			ScanSteps = freqs.Length;
			StepCount = 0;

			foreach (double f in freqs)
			{
				sb.Append(" ");
				// Invariant culture keeps a dot as decimal separator on any locale; 31.6227 is
				// sent as 31.623.
				sb.Append(f.ToString("F3", System.Globalization.CultureInfo.InvariantCulture));
			}

			// If the string gets too long, or needs too many steps, stop.
			if (sb.Length >= 1000 || freqs.Length > 64)
			{
				// Example: 1 Hz to 100 kHz at 20 per decade yields 100 values, the CalculateSteps
				// cap, and is refused.
				LastError = "Too many frequencies/steps";
				Logger.Log(LastError);
				return false;
			}

			// Cleared so the first reading of this sweep starts a new Sweep.
			SweepResult = null;

			SendLine(sb.ToString());

			Logger.Log("DoScan() done");
			return true;
		}


		/// <summary>
		/// Queues the fixed modes and then the settings from Doc, in this order, before each sweep;
		/// invariant culture keeps the decimal point a dot.
		/// </summary>
		public void ScanSettingsInit()
		{
			SendLine("ag on");
			SendLine("correct on");
			SendLine("settle " + Doc.Settings.Settle.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("sweeptime " + Doc.Settings.SweepTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("offset " + Doc.Settings.Offset.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("amp " + Doc.Settings.ApplymV.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("gain * 3");
		}


		/// <summary>
		/// Only enqueues, and the sender thread writes it later; while the port is closed the line
		/// is dropped without error, so SendQueue is not touched before Connect creates it.
		/// </summary>
		void SendLine(String s)
		{
			if (!SerialPort.IsOpen) return;

			lock (SendQueue)
			{
				SendQueue.Enqueue(s);
			}
		}

		/// <summary>
		/// Sender loop steps: wait for a queued line, start the prompt timer, wait for the prompt,
		/// send one line.
		/// </summary>
		enum SenderState
		{
			waitSomethingToSend,
			startTimer,
			waitForPrompt,
			sendIt
		}

		/// <summary>
		/// Runs until Closing, writing at most one queued line per prompt with a CRLF ending. With
		/// a PromptTimeout handler, 3 s without a prompt first sends an empty line and waits 3 s
		/// more; a second timeout raises PromptWarning and restarts the cycle with the line still
		/// queued. Without a handler it waits for the prompt indefinitely.
		/// </summary>
		public void SenderThread(object sp1)
		{
			SerialPort sp = sp1 as SerialPort;
			const String EOL = "\r\n";

			try
			{
				DateTime promptStart = DateTime.Now;

				SenderState State = SenderState.waitSomethingToSend;
				bool sentCrLf = false;

				while (!Closing)
				{
					switch (State)
					{
						case SenderState.waitSomethingToSend:
							{
								bool havesomething;
								lock (SendQueue)
								{
									havesomething = (SendQueue.Count > 0);
								}
								if (!havesomething)
								{
									Thread.Sleep(100);
								}
								else
								{
									State = SenderState.startTimer;
									sentCrLf = false;
								}
								break;
							}

						case SenderState.startTimer:
							promptStart = DateTime.Now;
							State = SenderState.waitForPrompt;
							break;

						case SenderState.waitForPrompt:
							{
								if (PromptTimeout != null)
								{
									DateTime now = DateTime.Now;
									TimeSpan diff = now.Subtract(promptStart);
									if (diff.TotalSeconds > 3)
									{
										if (!sentCrLf)
										{
											Logger.Log("waitForPrompt, sending CRLF");
											lanleRa.Logger.Log("Tx:<crlf>");
											// SerialPort.WriteLine ends with the port's NewLine,
											// "\n" by default, not the CRLF used for commands.
											sp.WriteLine("");
											sentCrLf = true;
											State = SenderState.startTimer;
											break;
										}
										Logger.Log("Dev.PromptTimeout() : LineIn=\"" + LineIn + "\" start=" + promptStart.ToLongTimeString());
										PromptWarning = true;
										State = SenderState.waitSomethingToSend;
										break;
									}
								}

								lock (HavePromptLock)
								{
									if (HavePrompt)
									{
										State = SenderState.sendIt;
										// The prompt is consumed here, so the next line must wait
										// for a fresh one.
										HavePrompt = false;
										sentCrLf = false;
									}
									else
									{
										// Waits with the lock released, so that DoSerialProcessing can set
										// HavePrompt meanwhile.
										Monitor.Wait(HavePromptLock, 100);
									}
								}
							}
							break;

						case SenderState.sendIt:
							{
								string s;
								lock (SendQueue)
								{
									// The queue may have been cleared by AbortOperation or
									// Disconnect since the line was seen; then nothing is sent.
									if (SendQueue.Count == 0)
									{
										State = SenderState.waitSomethingToSend;
										break;
									}
									s = SendQueue.Dequeue();
								}

								lanleRa.Logger.Log("Tx:" + s.TrimEnd(new char[] { }));
								sp.Write(s + EOL);
								State = SenderState.waitSomethingToSend;
								break;
							}
					}
				}
			}
			catch (ThreadAbortException)
			{

			}
			catch (Exception e) when (e is System.IO.IOException || e is TimeoutException)
			{
				// A port that fails (the instrument unplugged) is reported as an instrument that
				// does not answer.
				Logger.Log("SenderThread: " + e.Message);
				PromptWarning = true;
			}

		}


		/// <returns>success</returns>
		public bool Connect()
		{
			Logger.Log("Connect()");

			// Cleared first so the data event accepts input and the new sender loop runs.
			Closing = false;

			if (String.IsNullOrEmpty(Doc.COMPort))
			{
				LastError = "No COM port selected in configuration";
				Logger.Log(LastError);
				return false;
			}

			// Partial input left from an earlier connection is discarded.
			LineIn = "";

			Logger.Log("Port: " + Doc.COMPort);
			SerialPort.PortName = Doc.COMPort;

			try
			{
				// Check for it existing before trying to open.
				// so we don't get an exception each time.
				String[] ports = SerialPort.GetPortNames();
				// A port missing from the system list fails with a readable message instead of an
				// exception from Open.
				if (!ports.Contains(Doc.COMPort))
				{
					Logger.Log("Serial port not present");
					LastError = "Serial port not present.  Check the lanleRa is plugged in, and the correct port is selected in the hardware configuration dialog.";
					return false;
				}

				SerialPort.Open();
				Logger.Log("Opened " + SerialPort.IsOpen);
			}
			catch (Exception e)
			{
				LastError = "Error opening serial port " + SerialPort.PortName + ".\r\n\r\n" + e.Message;
				Logger.Log(LastError);
				return false;
			}

			// Attached only after a successful Open; Disconnect detaches it again.
			SerialPort.DataReceived += serialPort1_DataReceived;

			// Writes a bare line directly, then clears any earlier prompt flag before the sender
			// thread starts.
			SerialPort.Write("\r\n");
			lock (HavePromptLock)
			{
				HavePrompt = false;
			}

			// Every Connect makes a new queue and thread; the thread gets the port as its start
			// argument.
			SendQueue = new Queue<string>();
			SendThread = new Thread(SenderThread);
			SendThread.Name = "TQ sender " + SerialPort.PortName;
			SendThread.Start(SerialPort);

			Logger.Log("Connect() Done");
			return true;
		}

		/// <summary>
		/// Aborts a running scan, detaches the data event, empties the queue and sets Closing so
		/// the sender loop ends, waiting up to 500 ms for it before Helper.SerialPortCloser gets
		/// the port.
		/// </summary>
		public void Disconnect()
		{
			Logger.Log("Disconnect()");

			if (SerialPort.IsOpen)
			{
				if (Scanning)
				{
					Logger.Log("Scanning: abort...");
					AbortOperation();
				}

				SerialPort.DataReceived -= serialPort1_DataReceived;

				lock (SendQueue)
				{
					SendQueue.Clear();
				}
				Closing = true;
				SendThread.Join(500);
				SendThread = null;

				Helper.SerialPortCloser(SerialPort);
			}
			else
			{
				Logger.Log("Already closed");
			}

			Logger.Log("Disconnect() Done");
		}


		public void DumpWave()
		{
			SendLine("dumpwave");
		}

		/// <summary>
		/// LastOffset keeps the value for callers; the device receives it as a whole number.
		/// </summary>
		public void SetOffset(int mv)
		{
			LastOffset = mv;
			SendLine("offset " + mv.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void GetReading()
		{
			SendLine("r");
		}

		/// <summary>
		/// Does nothing for firmware without bias control or before the version is known; otherwise
		/// queues zero settle time and frequency 0.
		/// </summary>
		public void EnterBiasMode()
		{
			if (VersionInfo == null || VersionInfo.Code < HWVersion.MinBiasControlVersion)
			{
				return;
			}

			SendLine("settle 0");
			SendLine("sweeptime 0.5");
			SendLine("f 0");
		}


		public void GetOffset()
		{
			SendLine("offsetnow");
		}

		/// <summary>
		/// Parsing happens only here: it raises a pending PromptTimeout on the caller's thread,
		/// pulls bytes the data event has not read yet, and parses complete lines, so reply
		/// callbacks run on this caller's thread.
		/// </summary>
		public void DoSerialProcessing()
		{
			if (PromptWarning && (PromptTimeout != null))
			{
				PromptWarning = false;
				PromptTimeout();
			}

			// A port that fails (the instrument unplugged) is reported by the sender.
			try
			{
				if (SerialPort.IsOpen && SerialPort.BytesToRead > 0) serialPort1_DataReceived(SerialPort, null);
			}
			catch (System.IO.IOException)
			{
			}
			ProcessLineIn();
		}

		/// <summary>
		/// gain -1 selects automatic gain; any other value turns it off and sets that gain, e.g.
		/// gain 2 queues "ag off" then "g * 2". SetFrequency keeps the frequency in the queue order
		/// shown.
		/// </summary>
		public void SetParams(double freq, double amp, double st, double settle, double offset, int gain, bool corr)
		{
			SendLine("ag " + ((gain == -1) ? "on" : "off"));
			if (gain != -1)
			{
				SendLine("g * " + gain);
			}
			SendLine("correct " + (corr ? "on" : "off"));
			SendLine("settle " + settle.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("sweeptime " + st.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SetFrequency(freq);
			SendLine("amp " + amp.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendLine("offset " + offset.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// n is zero-based here and one-based on the device: n = 0 sends "col 1".
		/// </summary>
		public void ColSelect(int n)
		{
			SendLine("col " + (n + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void ColSelectDone()
		{
			SendLine("col done");
		}

		public void SetFrequency(double hz)
		{
			SendLine("f " + hz.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

	}
}
