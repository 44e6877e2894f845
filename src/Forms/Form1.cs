/*
 * Runs the main window of an instrument program: it owns one Doc and one Device, subscribes to
 * their delegates, and keeps a results grid bound to Doc.ResultsTab and a history chart of
 * per-well measurements plotted against seconds since the first sweep. A background worker loops
 * on Doc.DoOneFit and hands each fitted sweep to the UI thread with BeginInvoke. SweepFitDone
 * queues the sweep in PendingAdd, and timer1 drains that queue into the chart on its next tick,
 * after refreshing the status bar and before driving the device's serial processing. Sweeps are
 * started, repeated and stopped through Device events, and the run/stop button state is mirrored
 * into every open child window. Each new result starts a background autosave of a cloned copy of
 * the data to a recovery file; that file is offered when the form is shown and deleted on a normal
 * close.
 */
namespace lanleRa.Forms {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using System.IO;
	using System.Diagnostics;

	using Firmware;
	using Interfaces;
	using Measurement;
	using Model;

	public partial class Form1 : Form, IRunStop {
		#region Member Variables
		/// <summary>
		/// Maps each series to the empty placeholder point it was given in SetupHistoryChart.
		/// AddSweepToChart removes the placeholder and its entry the first time the series receives
		/// a real point.
		/// </summary>
		private Dictionary<Series, DataPoint> DummyPoints = new Dictionary<Series, DataPoint>();
		/// <summary>
		/// Running range of the values plotted on the left axis. SetupHistoryChart resets it to
		/// 1e3..1e5, AddSweepToChart widens it, and SetChartScales turns it into axis limits.
		/// </summary>
		private MinMax MMY1 = new MinMax() { IgnoreInfinities = true };
		/// <summary>
		/// Running range for the right axis, reset to 0..1e3 whenever the chart is rebuilt.
		/// </summary>
		private MinMax MMY2 = new MinMax() { IgnoreInfinities = true };
		/// <summary>
		/// Only the UI thread touches this queue. It is filled by SweepFitDone and emptied by
		/// AddPendingSweeps, and it is cleared whenever the document is replaced so that sweeps
		/// from the old document are not drawn on the new chart.
		/// </summary>
		private Queue<Sweep> PendingAdd = new Queue<Sweep>();                                   /* sweeps to add to graph on timer */

		/// <summary>
		/// Passed to Invoke by HaveVersionFunc so that VersionCheckFunc runs on the UI thread.
		/// </summary>
		private VersionCheckDel VersionCheck;
		/// <summary>
		/// Posted by the autosave thread with BeginInvoke, so that AutoSaveThread is cleared on the
		/// UI thread.
		/// </summary>
		private AutoSaveDoneDel AutoSaveDone;

		private Device Dev;

		/// <summary>
		/// Each child-window field is null while that window is closed. Its Closed or FormClosed
		/// handler resets the field, and the Open methods reuse a window that is still open.
		/// </summary>
		private EIS EISBodeWindow;
		private EIS EISNyquistWindow;
		private Sweeps SweepsWindow;
		private NotesEditor NotesEditorWindow;
		private DVM DVMWindow;
		private Modeller ModellerWindow;
		/// <summary>
		/// Non-null only while the countdown between repeated scans is on screen. SetStatus shows
		/// "Waiting" instead of "Running" during that time.
		/// </summary>
		private NextScanDelay NextScan;

		private Doc Doc;

		/// <summary>
		/// Handshake with the background worker. FormClosing sets it to true, and the worker's loop
		/// exits and sets it back to false, which tells the closing code that the worker has
		/// finished.
		/// </summary>
		private bool Quitting;

		/// <summary>
		/// In the per-channel layout, the dummy areas and series draw only the shared X axis labels
		/// under each column, and the real areas hold the measurement series and align with them.
		/// </summary>
		private List<Series> DummySeries = new List<Series>();
		private List<Series> RealSeries = new List<Series>();
		private List<ChartArea> DummyAreas = new List<ChartArea>();
		private List<ChartArea> RealAreas = new List<ChartArea>();

		/// <summary>
		/// Designer title plus the version string. It is used as the message-box caption and as the
		/// suffix of the window title.
		/// </summary>
		private string OriginalTitle;

		/// <summary>
		/// Non-null while an autosave is running, so at most one autosave runs at a time.
		/// </summary>
		private Thread AutoSaveThread;
		/// <summary>
		/// Created lazily from the font of the first failed cell and reused for every red cell
		/// after that.
		/// </summary>
		private Font ItalicFont;
		private Legend CustomLegend;

		#endregion

		#region Initialisation
		public Form1(string initialFile) {
			InitializeComponent();

			// Read from the designer's Text before FilenameChanged overwrites it with the file
			// name.
			OriginalTitle = Text + " " + Helper.VerString();

			AutoSaveDone += AutoSaveDoneFunc;

			// The worker starts before Doc is assigned. Its loop checks Doc for null and sleeps
			// 100 ms at a time until a document exists.
			backgroundWorker1.RunWorkerAsync();
			
			historyChart.BackColor = Colors.ChartWindowBg;
			Icon = Properties.Resources.app;

			Doc = new Doc();

			// The Device receives the Doc, and every handler is attached before SettingsChanged
			// runs below, because SetStatus reads both Dev and Doc.
			Dev = new Device(Doc);
			Dev.ScanProgress += ScanProgressFunc;
			Dev.PromptTimeout += PromptTimeout;
			Dev.HaveVersion += HaveVersionFunc;
			Dev.ScanComplete += ScanComplete;

			Doc.SettingsChanged += SettingsChanged;
			Doc.NewResultsTab += NewResultsTab;
			Doc.ModelChanged += ModelChanged;
			Doc.NewResultAdded += NewResultAdded;
			Doc.StopThings += StopThings;
			Doc.SweepFitDone += SweepFitDone;
			Doc.FilenameChanged += FilenameChanged;
			Doc.CheckOffset += CheckOffset;

			VersionCheck += VersionCheckFunc;

			// Added alongside the designer's legend. SetupHistoryChart refills its custom items
			// and switches which legend is enabled.
			CustomLegend = new Legend() { Docking = Docking.Bottom, Alignment = StringAlignment.Center };
			historyChart.Legends.Add(CustomLegend);

			SettingsChanged();
			SetupResultsTable();
			SetupHistoryChart();
			SetChartScales();
			// The designer sets no Interval, so the timer ticks at the Timer default. Each tick
			// refreshes the status, plots queued sweeps and services the serial link.
			timer1.Start();
			FilenameChanged();

			// A file given on the command line is ignored when a recovery file exists, because
			// Form1_Shown offers to load the recovery file instead.
			if (initialFile != null && !File.Exists(RecoveryFile())) {
				FileInfo f = new FileInfo(initialFile);
				if (f.Exists) {
					// The second argument is true only for the exact lower-case extension
					// ".tqset". That comparison is case-sensitive.
					Doc.LoadTQFile(initialFile, f.Extension == ".tqset");
					SetStatus(false);
				}
			}

			FillRecentFiles();
		}
		#endregion

		#region Device Communication
		private delegate void VersionCheckDel();

		/// <summary>
		/// Runs after settings change and after File &gt; New. In analysis mode there is no
		/// hardware, so nothing is checked.
		/// </summary>
		private void CheckOffset() {
			if (AnalysisMode) {
				return;
			}

			// The bias is clamped to ±BiasMax before it is compared with the device's last applied
			// offset.
			if (Doc.Settings.Offset > Dev.BiasMax) {
				Doc.Settings.Offset = Dev.BiasMax;
			} else if (Doc.Settings.Offset < -Dev.BiasMax) {
				Doc.Settings.Offset = -Dev.BiasMax;
			}
			// If the clamped setting already matches the device's last applied offset, no prompt
			// is needed.
			if (Dev.LastOffset == Doc.Settings.Offset) {
				return;
			}

			// BiasWarning offers two actions: keep the device's current bias by copying it into
			// the settings, or send the new value to the device. Any other response leaves both
			// unchanged, so the settings and the device can still disagree afterwards.
			BiasWarning f = new BiasWarning(Dev.LastOffset, Doc.Settings.Offset);
			f.ShowDialog();
			switch (f.Response) {
				case BiasWarning.Choices.UseCurrent:
					Doc.Settings.Offset = Dev.LastOffset;
					break;
				case BiasWarning.Choices.ApplyNew:
					Dev.SetOffset(Doc.Settings.Offset);
					break;
			}
		}

		/// <summary>
		/// Raised by Device, possibly off the UI thread. Invoke blocks until the check and its
		/// message boxes on the UI thread have finished.
		/// </summary>
		private void HaveVersionFunc() {
			Invoke(VersionCheck);
		}

		/// <summary>
		/// Checks the name and hardware version the device reported. Wrong hardware, version 2.0,
		/// an unknown version, or firmware older than the minimum for 2.1 or 2.2 each produce a
		/// message and an early return. Only accepted combinations (2.1 or 2.2 with current
		/// firmware, and 2.3.1) reach EnterBiasMode and the column-selector setup.
		/// </summary>
		private void VersionCheckFunc() {
			Logger.Log("VersionCheckFunc()");

			HWVersion v = Dev.VersionInfo;
			Logger.Log("Dev.VersionInfo.Details = " + Dev.VersionInfo.Details);
			if (v.Name != "evverenPod") {
				MessageBox.Show("Unrecognised hardware attached", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (v.Hardware == "2.0") {
				Logger.Log("Old 2.0 HW");
				MessageBox.Show("Old hardware version attached.  Please enquire about an upgrade, as things may not work as expected.", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			} else if (v.Hardware == "2.1") {
				if (v.Code < HWVersion.MinFWVersion21) {
					Logger.Log("2.1 FW update available");
					MessageBox.Show("There is a firmware update available for your hardware.\nGo to Help > Firmware Update to upgrade.", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			} else if (v.Hardware == "2.2") {
				if (v.Code < HWVersion.MinFWVersion22) {
					Logger.Log("2.2 FW update available");
					MessageBox.Show("There is a firmware update available for your hardware.\nGo to Help > Firmware Update to upgrade.", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			} else if (v.Hardware != "2.3.1") {
				Logger.Log("Unrecognised HW version");
				MessageBox.Show("Unrecognised hardware version attached (" + v.Hardware + ").  Things may not work as expected.", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Dev.EnterBiasMode();

			// Firmware that supports row select shows the experimental menu and enables its plate
			// and column items. Otherwise that menu stays hidden.
			bool has96SelectorFW = v.Code >= HWVersion.MinVersionWithRowSelect;
			experimentalToolStripMenuItem.Visible = has96SelectorFW;
			plateViewToolStripMenuItem.Enabled = has96SelectorFW;
			columnToolStripMenuItem.Enabled = has96SelectorFW;
			if (has96SelectorFW) {
				Dev.ColSelectDone();
			}

			Logger.Log("Version OK");
		}
		#endregion

		#region Window Management
		/// <summary>
		/// Implements IRunStop so that SetRunStopButton can treat the main window like any child
		/// window.
		/// </summary>
		public ToolStripMenuItem RSButton {
			get { return runStopToolStripMenuItem; }
		}

		/// <summary>
		/// Pushes one run/stop state to every window that has a button. Null entries are skipped
		/// because a closed child window's field is null, and a window can also return a null
		/// RSButton.
		/// </summary>
		private void SetRunStopButton(Image image, string text, bool enabled) {
			IRunStop[] items = new IRunStop[] {this, SweepsWindow, EISNyquistWindow, EISBodeWindow, DVMWindow, NotesEditorWindow};
			foreach (IRunStop i in items) {
				if (i != null) {
					ToolStripMenuItem ts = i.RSButton;
					if (ts != null) {
						ts.Image = image;
						ts.Text = text;
						ts.Enabled = enabled;
					}
				}
			}
		}

		/// <summary>
		/// Wires a child window's own menu items to this form's handlers, so every window's menus
		/// act on the same document and device. The run/stop button is also given the main button's
		/// current state.
		/// </summary>
		private void AddHandlers(Form f) {
			if (f is IRunStop) {
				IRunStop window = f as IRunStop;
				if (window.RSButton != null) {
					window.RSButton.Click += runStopToolStripMenuItem_Click;
					SetupRunStop(window);
				}
			}
			if (f is IWindowSelection) {
				IWindowSelection sel = f as IWindowSelection;
				if (sel.TS_DVM != null) {
					sel.TS_DVM.Click += DVMtoolStripMenuItem3_Click;
				}
				if (sel.TS_Bode != null) {
					sel.TS_Bode.Click += bodeToolStripMenuItem_Click;
				}
				if (sel.TS_Nyquist != null) {
					sel.TS_Nyquist.Click += nyquistToolStripMenuItem_Click;
				}
				if (sel.TS_Notes != null) {
					sel.TS_Notes.Click += NotesToolStripMenuItem2_Click;
				}
				if (sel.TS_Sweeps != null) {
					sel.TS_Sweeps.Click += sweepsToolStripMenuItem_Click;
				}
				if (sel.TS_Main != null) {
					sel.TS_Main.Click += Main_Click;
				}

				if (sel.Window_DVM != null) {
					sel.Window_DVM.Click += dVMToolStripMenuItem_Click;
				}
				if (sel.Window_Bode != null) {
					sel.Window_Bode.Click += bodeWindowToolStripMenuItem_Click;
				}
				if (sel.Window_Nyquist != null) {
					sel.Window_Nyquist.Click += nyquistWindowToolStripMenuItem_Click;
				}
				if (sel.Window_Notes != null) {
					sel.Window_Notes.Click += notesToolStripMenuItem1_Click;
				}
				if (sel.Window_Sweeps != null) {
					sel.Window_Sweeps.Click += sweepsToolStripMenuItem_Click;
				}
				if (sel.Window_Main != null) {
					sel.Window_Main.Click += Main_Click;
				}
				if (sel.Window_Modeller != null) {
					// The Tag lets modellerToolStripMenuItem_Click find which window the click
					// came from and take that window's CurrentSweep.
					sel.Window_Modeller.Tag = sel;
					sel.Window_Modeller.Click += modellerToolStripMenuItem_Click;
				}
			}

			if (f is ISetupMenu) {
				ISetupMenu sel = f as ISetupMenu;
				if (sel.Setup_Graphs != null) {
					sel.Setup_Graphs.Click += chartScalesToolStripMenuItem_Click;
				}
				if (sel.Setup_Hardware != null) {
					sel.Setup_Hardware.Click += configurationToolStripMenuItem_Click;
				}
				if (sel.Setup_Model != null) {
					sel.Setup_Model.Click += modelToolStripMenuItem_Click;
				}
				if (sel.Setup_Parameters != null) {
					sel.Setup_Parameters.Click += parameterSelectorToolStripMenuItem_Click;
				}
				if (sel.Setup_SaveDefaults != null) {
					sel.Setup_SaveDefaults.Click += defaultSettingsToolStripMenuItem_Click;
				}
			}
		}

		/// <summary>
		/// Brings the main window forward from a child window's menu and restores it first if it
		/// was minimised.
		/// </summary>
		private void Main_Click(object sender, EventArgs e) {
			if (WindowState == FormWindowState.Minimized) {
				WindowState = FormWindowState.Normal;
			}
			BringToFront();
		}

		/// <summary>
		/// Copies the main button's state, so a window opened during a sweep shows Stop straight
		/// away.
		/// </summary>
		private void SetupRunStop(IRunStop window) {
			ToolStripMenuItem main = runStopToolStripMenuItem;
			ToolStripMenuItem child = window.RSButton;

			child.Image = main.Image;
			child.Text = main.Text;
			child.Enabled = main.Enabled;
		}

		/// <summary>
		/// Changes only the main button, whereas SetRunStopButton updates every window.
		/// </summary>
		public void RunStopButton(Image image, string text, bool enabled) {
			runStopToolStripMenuItem.Image = image;
			runStopToolStripMenuItem.Text = text;
			runStopToolStripMenuItem.Enabled = enabled;
		}
		#endregion

		#region Device Events

		/// <summary>
		/// The sweep is stopped before the port is disconnected, so no stop command is left pending
		/// on a closed link.
		/// </summary>
		private void PromptTimeout() {
			Logger.Log("PromptTimeout()");
			StopThings();
			Dev.Disconnect();
			MessageBox.Show("Unable to communicate with the evverenPod hardware.\n\nTry unplugging and plugging it in again.", "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Clamps progress into the range the status item accepts; for example -5 becomes 0 and 120
		/// becomes 100.
		/// </summary>
		private void ScanProgressFunc(int percent) {
			if (percent < 0) {
				percent = 0;
			} else if (percent > 100) {
				percent = 100;
			}
			tsRunning.Value = percent;
		}
		#endregion

		#region History Chart
		/// <summary>
		/// The results table was replaced, so the grid is rebound and the chart is rebuilt from
		/// every sweep.
		/// </summary>
		private void NewResultsTab() {
			SetupResultsTable();
			RedoHistoryChart();
		}

		/// <summary>
		/// Runs on the UI thread after the worker's BeginInvoke. The chart update waits for the
		/// next timer tick, while the open Bode, Nyquist and DVM windows are updated at once with
		/// the second argument set to true.
		/// </summary>
		private void SweepFitDone(Sweep s) {
			PendingAdd.Enqueue(s);

			if (EISBodeWindow != null) {
				EISBodeWindow.ShowSweep(s, true);
			}
			if (EISNyquistWindow != null) {
				EISNyquistWindow.ShowSweep(s, true);
			}
			if (DVMWindow != null) {
				DVMWindow.ShowSweep(s, true);
			}
		}
		#endregion

		#region Result Table
		/// <summary>
		/// Follows the tail of the grid. If the selected row was the last row before this one was
		/// added (RowCount - 2), the selection moves to the new last row; for example, with 5 rows
		/// and row 3 selected it moves to row 4. Any other selection is left where it is. Every new
		/// result also starts an autosave.
		/// </summary>
		private void NewResultAdded(Sweep s, DataRow x) {
			if (dgvResults.SelectedRows.Count > 0 && dgvResults.SelectedRows[0].Index == dgvResults.RowCount - 2) {
				SelectResult(dgvResults.RowCount - 1);
			}
			DoAutoSave();
		}

		/// <summary>
		/// Selects row n and scrolls so that row n - 1 is at the top, which keeps one earlier row
		/// visible. Scrolling is skipped when the grid is too short to show any row below the
		/// headers, and a refused scroll is ignored because the row is already selected.
		/// </summary>
		private void SelectResult(int n) {
			dgvResults.ClearSelection();
			dgvResults.Rows[n].Selected = true;
			if (dgvResults.ColumnHeadersHeight + 4 >= dgvResults.Height) {
				return;
			}

			try {
				dgvResults.FirstDisplayedScrollingRowIndex = n > 0 ? n - 1 : 0;
			} catch (InvalidOperationException) {
				/* nothing */
			}
		}

		private void SetupResultsTable() {

			// The grid is bound afresh each time: under Mono a bound grid keeps its old columns
			// when the table's columns are rebuilt, and the current cell that binding leaves in
			// the hidden Time column goes stale and breaks the next rebinding.
			dgvResults.DataSource = null;
			dgvResults.DataSource = Doc.ResultsTab;
			dgvResults.CurrentCell = null;
			// An empty results table has no columns, so there is nothing to style.
			if (dgvResults.Columns.Count == 0) {
				return;
			}
			foreach (DataGridViewColumn col in dgvResults.Columns) {
				// The row-count and time columns hold bookkeeping values: they are hidden and skip
				// the styling below.
				if (col.Name == Doc.RowCountColumnName || col.Name == Doc.TimeColumnName) {
					col.Visible = false;
					continue;
				}
				// The width scales with Helper.DPI; at a value of 96, comments get 144 px and
				// every other column gets 48 px. Only the comment column can be edited.
				col.Width = col.Name == Doc.CommentColumnName ? (int)(Helper.DPI(this) * 1.5) : (int)(Helper.DPI(this) / 2.0f);
				col.ReadOnly = col.Name != Doc.CommentColumnName;
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
				// ensure at least 2 lines
				while (col.HeaderText.Split('\n').Length < 2) {
					col.HeaderText += "\n";
				}
			}

			{
				// Column 0 may be one of the hidden columns, which the loop skips, so its sort
				// mode is set here as well.
				DataGridViewColumn col = dgvResults.Columns[0];
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}
		#endregion

		#region Stuff
		/// <summary>
		/// Entry point that the document calls through its StopThings delegate.
		/// </summary>
		private void StopThings() {
			Logger.Log("StopThings()");
			StopSweep();
		}


		/// <summary>
		/// Lets an open Modeller window react to the new model and refreshes the status bar's model
		/// text.
		/// </summary>
		private void ModelChanged() {
			if (ModellerWindow != null) {
				ModellerWindow.ModelChanged();
			}
			SetStatus(false);
		}

		/// <summary>
		/// A settings change during a scan stops that scan, so a sweep never continues with stale
		/// settings.
		/// </summary>
		private void SettingsChanged() {
			Logger.Log("SettingsChanged()");
			if (Dev.Scanning) {
				StopThings();
			}
			SetStatus(false);
		}
		#endregion

		#region RunStop
		private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// While a sweep runs, disables the menu items that would replace the document or take over
		/// the device.
		/// </summary>
		private void EnableDisableDuringSweep(bool en) {
			ToolStripMenuItem[] controls = new ToolStripMenuItem[] {
				firmwareUpdateToolStripMenuItem, selfTestToolStripMenuItem, lotsOfFakeDataToolStripMenuItem,
				newToolStripMenuItem, loadToolStripMenuItem, recentFilesToolStripMenuItem, sampleToolStripMenuItem,
				diagnosticsToolStripMenuItem
			};
			foreach (ToolStripMenuItem i in controls) {
				i.Enabled = en;
			}
		}

		/// <summary>
		/// Unless Shift is held, a sweep starts a new document. The user is first asked to save if
		/// sweeps exist, and notes typed before the first sweep are carried over. With Shift held,
		/// the new sweeps are appended to the current document. If DoScan fails, its error is shown
		/// and the buttons stay as they were.
		/// </summary>
		private void StartSweep() {
			Logger.Log("StartSweep()");
			if (ModifierKeys != Keys.Shift) {
				if (Doc.Data.Sweeps.Count != 0) {
					if (!DirtyCheck()) {
						return;
					}
				}

				string notes = "";
				if (Doc.Data.Sweeps.Count == 0) {
					notes = Doc.Data.Notes;
				}


				Doc.New(true);
				Doc.Data.Notes = notes;
				SetStatus(false);
			}

			// The repeat counter restarts at 0, and ScanComplete increments it after each scan.
			Doc.Settings.Repeats.Count = 0;
			if (!Dev.DoScan()) {
				MessageBox.Show(Dev.LastError, OriginalTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Appends a plain-text record of the scan parameters to the document's notes and lets
			// note listeners know.
			StringBuilder n = new StringBuilder();
			DateTime now = DateTime.Now;
			TQSettings s = Doc.Settings;
			n.AppendLine("Sweep started at " + now.ToLongDateString() + " " + now.ToShortTimeString());
			n.AppendLine("Scanning " + s.ScanMin + " Hz to " + s.ScanMax + " Hz, " + s.Steps + " per decade");
			n.AppendLine("Bias voltage " + s.Offset + " mV");
			n.AppendLine("Amplitude " + s.ApplymV + " mV");
			n.AppendLine("Settle time " + s.Settle + " s, minimum time " + s.SweepTime + " s");
			n.AppendLine();
			Doc.Data.Notes += n.ToString();
			Doc.NotesChanged();

			SetRunStopButton(Properties.Resources.stop, "S&top", true);
			EnableDisableDuringSweep(false);
			SetStatus(false);
		}

		/// <summary>
		/// Decides what follows each finished scan. With StopAfter set to 3 and no infinite repeat,
		/// the third scan brings Count to 3 and stops the run. With NoDelay set, the next scan
		/// starts straight away. Otherwise the remaining wait is the repeat period minus the
		/// elapsed time since this scan started.
		/// </summary>
		private void ScanComplete() {
			// count this scan
			TQSettings.Repeat r = Doc.Settings.Repeats;
			r.Count++;
			if (!r.Infinite && r.Count >= r.StopAfter) {
				StopSweep();
				return;
			}

			if (r.NoDelay) {
				Dev.DoScan();
				return;
			}

			// if the scan is finished and the next scan is more that a few seconds away
			int elapsed = (int)Math.Round(DateTime.Now.Subtract(Dev.LastScanStartTime).TotalSeconds);
			// For example, a period of 60 s and a scan that took 45 s leave 15 s, which shows the
			// countdown dialog. A scan that took 59.6 s rounds to 60, leaving 0, so the next scan
			// starts at once.
			int period = r.SecondsBetweenStarts - elapsed;
			if (period < 1) {
				Dev.DoScan();
				return;
			}

			// The countdown dialog's Closed event decides whether to scan or to stop.
			NextScan = new NextScanDelay(period);
			NextScan.Closed += NextScanClosed;
			NextScan.Show();
			NextScan.BringToFront();
		}

		/// <summary>
		/// ScanNow is read and NextScan is cleared before acting. A close started by StopSweep
		/// therefore passes through here without trying to close the dialog a second time.
		/// </summary>
		private void NextScanClosed(object sender, EventArgs e) {
			bool doScan = NextScan.ScanNow;
			NextScan = null;
			if (doScan) {
				Dev.DoScan();
			} else {
				StopSweep();
			}
		}

		/// <summary>
		/// Closes any countdown, aborts the device operation, then restores the Start button in
		/// every window and re-enables the menus disabled during the sweep.
		/// </summary>
		private void StopSweep() {
			Logger.Log("StopSweep()");
			if (NextScan != null) {
				NextScan.Close();
			}
			Dev.AbortOperation();

			SetStatus(false);
			SetRunStopButton(Properties.Resources.play, "S&tart", true);
			EnableDisableDuringSweep(true);
		}

		/* called from our window or run/stop from another window */
		private void runStopToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("runStopToolStripMenuItem");
			// Shift while scanning toggles "stop after this sweep" and labels the button
			// "Stopping". Without Shift, a sweep with a partial result asks first through
			// SweepPromptStop, and with no partial result it stops at once. When not scanning, a
			// click starts a sweep.
			if (Dev.Scanning) {
				if (ModifierKeys == Keys.Shift) {
					Dev.StopAfterSweep = !Dev.StopAfterSweep;
					SetRunStopButton(Properties.Resources.stop, Dev.StopAfterSweep ? "S&topping" : "S&top", true);
				} else {
					if (Dev.SweepResult != null) {
						SweepPromptStop pr = new SweepPromptStop(Dev);
						pr.ShowDialog();
						if (pr.StopImmediately) {
							StopSweep();
						}
					} else {
						StopSweep();
					}
				}
			} else {
				StartSweep();
			}
		}
		#endregion

		#region About Window
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
			new About().ShowDialog();
		}
		#endregion

		#region Configuration
		private void configurationToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("configurationToolStripMenuItem");
			DoConfiguration();
		}

		/// <summary>
		/// HardwareSetup edits Doc.Settings in place. On OK the document is marked dirty, and the
		/// Doc.SettingsChanged delegate runs this form's SettingsChanged, which stops a running
		/// scan.
		/// </summary>
		private void DoConfiguration() {
			HardwareSetup f = new HardwareSetup(Doc.Settings, Dev.Scanning);
			f.ShowDialog();
			if (f.DialogResult == DialogResult.OK) {
				Doc.SetDirty(true);
				Doc.SettingsChanged();
			}
		}

		/// <summary>
		/// With timerUpdate true, as on every tick, only the running text and the repeats text are
		/// refreshed. A false argument also refreshes the spinner, the well list and the model,
		/// frequency, step and bias labels.
		/// </summary>
		private void SetStatus(bool timerUpdate) {
			string scanStatus;
			if (AnalysisMode) {
				tsRunning.Text = "Analysis Mode";
			} else {
				if (Dev.Scanning) {
					// Elapsed time is counted from the first sweep; a first sweep at 10:00:00 read
					// at 10:01:30 shows "Running : 90 s".
					scanStatus = Doc.Data.Sweeps.Count != 0 ? (" : " + (int)DateTime.Now.Subtract(Doc.Data.Sweeps[0].When).TotalSeconds + " s") : "";
					tsRunning.Text = (NextScan != null ? "Waiting" : "Running") + scanStatus;
				} else {
					tsRunning.Text = "Idle";
				}
			}

			StringBuilder sb = new StringBuilder();

			if (!AnalysisMode) {
				// Examples: with no delay and infinite repeats the label reads "Immediate :
				// Unlimited"; with StopAfter 5, while scanning after 2 scans, it ends in "2/5";
				// and when idle it ends in "5 sweeps".
				TQSettings.Repeat r = Doc.Settings.Repeats;
				if (r.NoDelay) {
					sb.Append("Immediate : ");
				} else {
					Helper.NiceTime n = new Helper.NiceTime(r.SecondsBetweenStarts);
					sb.Append(n.Amount + " " + n.Units + " : ");
				}
				if (r.Infinite) {
					sb.Append("Unlimited");
				} else if (Dev.Scanning) {
					sb.Append(r.Count + "/" + r.StopAfter);
				} else {
					sb.Append(r.StopAfter + " sweeps");
				}
			}

			tsRepeats.Text = sb.ToString();
			if (timerUpdate) {
				return;
			}

			tsRunning.Image = Dev.Scanning ? Properties.Resources.spinner2 : null;

			Doc.WellList(false);

			// The "R" prefix appears only when RsFixed0 is false.
			tsModel.Text = (Doc.Settings.RsFixed0 ? "" : "R") + Doc.Settings.Model + " : " + Doc.Settings.Weighting;
			tsFreq.Text = Doc.Settings.ScanMin + " Hz to " + Doc.Settings.ScanMax + " Hz";
			tsSteps.Text = Doc.Settings.Steps + " per decade";
			tsOffset.Text = Doc.Settings.Offset + " mV bias";
		}

		#endregion

		#region File Management
		/// <summary>
		/// Returns true when the current document may be discarded. Yes saves and returns whether
		/// the save succeeded, which is false if Save As is cancelled. No returns true, and Cancel
		/// or closing the box returns false.
		/// </summary>
		private bool DirtyCheck() {
			Logger.Log("DirtyCheck()");

			if (!Doc.Dirty) {
				return true;
			}
			string f = Doc.CurrentFilename == null ? "Untitled" : new FileInfo(Doc.CurrentFilename).Name;
			switch (MessageBox.Show("Do you want to save changes to " + f + "?", OriginalTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning)) {
			case DialogResult.Yes:
				return DoSave();
			case DialogResult.No:
				return true;
			case DialogResult.Cancel:
			default:
				return false;
			}
		}

		private void loadToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("loadToolStripMenuItem");
			if (!DirtyCheck()) {
				return;
			}

			// Clearing the name stops the dialog from offering the previous file name.
			openDialog.FileName = "";
			/* they didn't pick a file to open */
			if (DialogResult.OK != openDialog.ShowDialog()) {
				return;
			}

			OpenFileNow(openDialog.FileName);
		}

		/// <summary>
		/// Child windows are closed and queued sweeps are dropped before loading, so nothing from
		/// the old document reaches the new chart. A load error is reported, but the status bar and
		/// the recent-file list are still refreshed.
		/// </summary>
		private void OpenFileNow(string filename) {
			CloseOtherWindows();
			if (PendingAdd.Count > 0) {
				PendingAdd.Clear();
			}

			try {
				FileInfo f = new FileInfo(filename);
				Doc.LoadTQFile(filename, f.Extension == ".tqset");
			} catch (Exception ex) {
				MessageBox.Show("Error loading file\n" + ex.Message, OriginalTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			SetStatus(false);
			FillRecentFiles();
		}

		private void modelToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("modelToolStripMenuItem");
			ModelSelect();
		}

		/// <summary>
		/// SelectModel edits Doc.Settings in place. Only OK marks the document dirty and runs the
		/// ModelChanged delegate.
		/// </summary>
		private void ModelSelect() {
			Logger.Log("ModelSelect()");
			SelectModel f = new SelectModel(Doc.Settings);
			f.ShowDialog();
			if (f.DialogResult != DialogResult.OK) {
				return;
			}
			Doc.SetDirty(true);
			Doc.ModelChanged();
		}

		private void tsModel_Click(object sender, EventArgs e) {
			Logger.Log("tsModel()");
			ModelSelect();
		}

		/// <summary>
		/// Shared by the offset, frequency, steps and repeats labels; all of them open the hardware
		/// setup.
		/// </summary>
		private void tsConfigureItems_Click(object sender, EventArgs e) {
			Logger.Log("tsConfigureItems()");
			DoConfiguration();
		}
		#endregion

		#region History Chart
		/// <summary>
		/// Sets the X axis from 0 to timeRange + 1 seconds. The grid step is the power of ten at or
		/// below the range, divided by 5 when the range is under twice that step and by 2 when it
		/// is under four times. For example, 150 gives 100/5 = 20, 300 gives 100/2 = 50, and 700
		/// gives 100.
		/// </summary>
		private void UpdateXAxisTimeRanges(int timeRange) {
			double l = Math.Log10(timeRange);
			double majorGrid = Math.Pow(10, (int)l);

			if (timeRange / majorGrid < 2) {
				majorGrid /= 5;
			} else if (timeRange / majorGrid < 4) {
				majorGrid /= 2;
			}
			foreach (ChartArea a in historyChart.ChartAreas) {
				a.AxisX.Minimum = 0;
				a.AxisX.Maximum = timeRange + 1;
				a.AxisX.Interval = majorGrid;
			}
		}

		private void SetupXAxis(Axis ax, bool hideTicks, bool showLabels) {
			ax.LabelAutoFitStyle = LabelAutoFitStyles.None;
			ax.IntervalAutoMode = IntervalAutoMode.VariableCount;
			ax.Minimum = 0;
			ax.LabelStyle.Enabled = showLabels;
			if (hideTicks) {
				ax.MajorTickMark.Enabled = false;
				ax.LineWidth = 0;
			}
		}

		/// <summary>
		/// The dummy label areas (ticks hidden, labels shown) get only the X axis setup. Real areas
		/// also take their grid lines from settings and use an SI-style log left axis or a regular
		/// one.
		/// </summary>
		private void SetupArea(ChartArea area, bool hideTicks, bool showLabels) {
			SetupXAxis(area.AxisX, hideTicks, showLabels);
			if (hideTicks && showLabels) {
				return;
			}

			area.AxisX.MajorGrid.Enabled = Doc.Settings.MainGridLinesX;
			area.AxisY.MajorGrid.Enabled = Doc.Settings.MainGridLinesY1;
			area.AxisY2.MajorGrid.Enabled = Doc.Settings.MainGridLinesY2;

			area.AxisX.MajorGrid.LineColor = Color.Silver;
			area.AxisY.MajorGrid.LineColor = Color.Silver;
			area.AxisY2.MajorGrid.LineColor = Color.LightGray;
			area.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;

			if (Doc.Settings.LeftScaleLogarithmic) {
				Helper.SIAxis(area.AxisY);
			} else {
				Helper.RegularAxis(area.AxisY);
			}
			Helper.RegularAxis(area.AxisY2);
		}

		/// <summary>
		/// Rebuilds every area, series and legend item from settings, and resets both range
		/// trackers. Each series starts with an empty placeholder point at (0, 1e5). In the
		/// per-channel layout each displayed well gets its own area, and colours restart per well
		/// so that a measurement keeps the same colour in every area.
		/// </summary>
		private void SetupHistoryChart() {
			MMY1.Reset(1e3, 1e5, true);
			MMY2.Reset(0, 1e3, true);

			historyChart.SuspendLayout();
			historyChart.ChartAreas.Clear();
			historyChart.Titles.Clear();
			historyChart.Series.Clear();

			DummySeries.Clear();
			RealSeries.Clear();
			DummyAreas.Clear();
			RealAreas.Clear();
			DummyPoints.Clear();

			/* number of real areas */
			int namedAreas = 0;
			// One area named "Area" + well index for each displayed well. AddSweepToChart and the
			// title code find areas by these names.
			if (Doc.Settings.GraphPerChannel) {
				for (int i = 0; i < Doc.Settings.DisplayWells.Length; i++) {
					if (!Doc.Settings.DisplayWells[i]) {
						continue;
					}
					ChartArea area = new ChartArea("Area" + i);
					SetupArea(area, false, false);

					namedAreas++;
					historyChart.ChartAreas.Add(area);
					RealAreas.Add(area);
				}

				/* always two columns when more than 3 areas, otherwise place them one on top of each other */
				int columns = namedAreas < 4 ? 1 : 2;
				for (int i = 0; i < columns; i++) {
					// A dummy area has a zero-height plot and no Y axis, so it draws only the X
					// labels for one column of real areas.
					ChartArea area = new ChartArea("Dummy" + i);
					SetupArea(area, true, true);
					area.InnerPlotPosition = new ElementPosition(0, 0, 100, 0);
					area.AxisY.Enabled = AxisEnabled.False;
					historyChart.ChartAreas.Add(area);
					DummyAreas.Add(area);

					Series dummyS = new Series("DummySeries" + i) {
						ChartType = SeriesChartType.FastLine,
						XValueType = ChartValueType.Int32,
						ChartArea = area.Name,
						Color = Color.White
					};
					// A white series with an empty point keeps the dummy area drawn with a valid X
					// axis.
					DataPoint dummyP = new DataPoint(0, 1e5) { IsEmpty = true };
					DummyPoints[dummyS] = dummyP;
					dummyS.Points.Add(dummyP);
					historyChart.Series.Add(dummyS);
					DummySeries.Add(dummyS);
				}

				PositionMultichartAreas();
			} else {
				ChartArea area = new ChartArea("Single");
				SetupArea(area, false, true);
				historyChart.ChartAreas.Add(area);
				RealAreas.Add(area);
			}

			string leftTitle = "";
			string rightTitle = "";

			Color[] colours = new [] {
				Color.Blue, Color.Red, Color.Lime, Color.SaddleBrown, Color.Magenta, Color.DarkCyan, Color.Green, Color.Orange, Color.DeepSkyBlue,
				Color.LightCoral, Color.Black
			};
			int nextColour = 0;

			bool once = true;

			CustomLegend.CustomItems.Clear();

			// Wells are read as indexes 0 to 7, so DisplayWells must have at least eight entries.
			for (int i = 0; i < 8; i++) {
				if (Doc.Settings.GraphPerChannel) {
					nextColour = 0;
				}

				if (!Doc.Settings.DisplayWells[i]) {
					continue;
				}

				string areaName = Doc.Settings.GraphPerChannel ? ("Area" + i) : "Single";

				foreach (Measurement m in Doc.AllMeasurements) {
					if (!Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Graph)) {
						continue;
					}

					string leftRightSpecificUnits;
					// The units follow the scaling that AddSweepToChart applies. Right-axis
					// values, and left-axis values on a linear scale, are divided down to
					// LinChartUnits, while a logarithmic left axis plots StoredUnits unchanged.
					if (m.WhichAxis == Model.Displayable.Axis.Right || !Doc.Settings.LeftScaleLogarithmic) {
						leftRightSpecificUnits = m.LinChartUnits;
					} else {
						leftRightSpecificUnits = m.StoredUnits;
					}

					// AddSweepToChart looks series up by this name, so ChartSeriesName must give a
					// distinct name for each well and measurement pair.
					Series ser = new Series(m.ChartSeriesName(i)) {
						LegendText = m.ChartSeriesName(i) + " " + leftRightSpecificUnits,
						ChartType = Doc.Settings.HistoryPointMarkers ? SeriesChartType.Line : SeriesChartType.Line,
						MarkerStyle = Doc.Settings.HistoryPointMarkers ? MarkerStyle.Triangle : MarkerStyle.None,
						ChartArea = areaName,
						YAxisType = m.WhichAxis == Model.Displayable.Axis.Left ? AxisType.Primary : AxisType.Secondary,
						XValueType = ChartValueType.Int32,
						ToolTip = "Time: #VALX\n" + m.ChartSeriesName(i) + ": #VALY{" + m.TableFormat + "} " + m.TableUnits,
					};
					// Series after the eleventh colour keep the chart's default colour.
					if (nextColour < colours.Length) {
						ser.Color = colours[nextColour++];
					}

					// A single chart gets one legend entry per series. The per-channel layout adds
					// entries only for the first displayed well, using the base name, because the
					// colours repeat in every area.
					if (!Doc.Settings.GraphPerChannel && CustomLegend != null) {
						LegendItem li = new LegendItem() { Name = m.ChartSeriesName(i) + " " + leftRightSpecificUnits, Color = ser.Color, ImageStyle = LegendImageStyle.Rectangle };
						CustomLegend.CustomItems.Add(li);
					} else  if (once && CustomLegend != null) {
						LegendItem li = new LegendItem() {
							Name = m.ChartSeriesNameBase + " " + leftRightSpecificUnits, Color = ser.Color,
							MarkerStyle = Doc.Settings.HistoryPointMarkers ? MarkerStyle.Triangle : MarkerStyle.None, MarkerColor = ser.Color, MarkerBorderColor = ser.Color,
							ImageStyle = LegendImageStyle.Rectangle
						};
						CustomLegend.CustomItems.Add(li);
					}

					DataPoint p = new DataPoint(0, 1e5) { IsEmpty = true };
					DummyPoints[ser] = p;
					ser.Points.Add(p);

					historyChart.Series.Add(ser);
					// The axis titles list the series names on each side, separated by commas.
					if (m.WhichAxis == Model.Displayable.Axis.Left) {
						if (!string.IsNullOrEmpty(leftTitle)) {
							leftTitle += ", ";
						}
						if (Doc.Settings.GraphPerChannel) {
							leftTitle += m.ChartSeriesName(i);
						} else {
							leftTitle += m.ChartSeriesName(i);
						}
					} else {
						if (!string.IsNullOrEmpty(rightTitle)) {
							rightTitle += ", ";
						}
						if (Doc.Settings.GraphPerChannel) {
							rightTitle += m.ChartSeriesName(i);
						} else {
							rightTitle += m.ChartSeriesName(i);
						}
					}
				}

				// In the per-channel layout the titles belong to this well's area and are then
				// reset for the next well.
				if (Doc.Settings.GraphPerChannel) {
					historyChart.ChartAreas[areaName].AxisY.Title = leftTitle;
					historyChart.ChartAreas[areaName].AxisY2.Title = rightTitle;
					leftTitle = rightTitle = "";
				}

				// Reached only for displayed wells, so "once" covers the first well actually
				// shown.
				once = false;
			}

			if (!Doc.Settings.GraphPerChannel) {
				historyChart.ChartAreas["Single"].AxisY.Title = leftTitle;
				historyChart.ChartAreas["Single"].AxisY2.Title = rightTitle;
			}

			// CustomLegend is also in this collection, so the line after this loop overrides it:
			// the per-channel layout shows only CustomLegend, and the single layout shows only the
			// other legends.
			foreach (Legend i in historyChart.Legends) {
				i.Enabled = !Doc.Settings.GraphPerChannel;
			}
			if (CustomLegend != null) {
				CustomLegend.Enabled = Doc.Settings.GraphPerChannel;
			}

			historyChart.ResumeLayout();
		}

		/// <summary>
		/// Positions are percentages of the chart. With 5 areas, the first column holds 3 and the
		/// second 2, each 49% wide. At a DPI value of 96 and a form height of 457 px, the label bar
		/// is (int)(4800/457) = 10, leaving 80%, so each area is 26.7% tall. Each dummy area sits
		/// just below the last area of its column. This runs again on resize because the bar height
		/// depends on the form height.
		/// </summary>
		private void PositionMultichartAreas() {
			int realAreaCount = RealAreas.Count;
			int partitionPoint = realAreaCount < 4 ? realAreaCount : ((realAreaCount + 1) / 2);
			int columns = realAreaCount < 4 ? 1 : 2;
			float innerChartAreaWidth = 98.0f / columns;

			float xOffset = 0;
			float pixels = Helper.DPI(this) * 0.5f;
			int bottomAxisLabelBarHeight = (int)((100.0f * pixels) / Height);
			float yTotalSpace = 100 - bottomAxisLabelBarHeight - 10;

			float colourSeparatedYSpace = (yTotalSpace) / partitionPoint;

			for (int i = 0; i < DummyAreas.Count; i++) {
				int realAreasInThisColumn = i == 0 ? partitionPoint : realAreaCount - partitionPoint;
				float yStart = realAreasInThisColumn * colourSeparatedYSpace;
				DummyAreas[i].Position = new ElementPosition(xOffset + 50.0f * i, yStart, innerChartAreaWidth, 10f);
			}

			float yOffset = 0;
			for (int i = 0; i < RealAreas.Count; i++) {
				if (i == partitionPoint) {
					yOffset = 0;
					xOffset += 50f;
				}
				ChartArea area = RealAreas[i];
				area.Position = new ElementPosition(xOffset, yOffset, innerChartAreaWidth, colourSeparatedYSpace);
				yOffset += colourSeparatedYSpace;

				area.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;
				int dummyAxisNr = i < partitionPoint ? 0 : 1;
				area.AlignmentStyle = AreaAlignmentStyles.PlotPosition | AreaAlignmentStyles.AxesView;
				area.AlignWithChartArea = "Dummy" + dummyAxisNr;

				// X tick marks appear only on the bottom area of each column.
				area.AxisX.MajorTickMark.Enabled = i == partitionPoint - 1 || i == realAreaCount - 1;
			}
		}

		/// <summary>
		/// Plots one sweep at x equal to whole seconds since the document's first sweep. Excluded
		/// sweeps, hidden wells and wells without a fitted model add nothing. Points are kept
		/// sorted by x, and a point at the same x is replaced, so refitting a sweep updates its
		/// point in place.
		/// </summary>
		private void AddSweepToChart(Sweep sweep) {
			DateTime dataStart = Doc.Data.Sweeps.Count > 0 ? Doc.Data.Sweeps[0].When : DateTime.Now;
			DateTime dataEnd = Doc.Data.Sweeps.Count > 0 ? Doc.Data.Sweeps[Doc.Data.Sweeps.Count - 1].When : sweep.When;
			if (!sweep.Include) {
				return;
			}
			for (int i = 0; i < 8; i++) {
				if (!Doc.Settings.DisplayWells[i]) {
					continue;
				}
				if (sweep.Wells[i].M == null) {
					continue;
				}

				foreach (Measurement m in Doc.AllMeasurements) {
					if (!Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Graph)) {
						continue;
					}

					string fn = m.ChartSeriesName(i);
					Series ser = historyChart.Series[fn];

					Sweep.Well well = sweep.Wells[i];
					bool gofWOK = well == null ? false : Doc.Settings.GOFOK(well.Stats);
					bool appliedWOK = false;
					// The value is computed over the overlap of the sweep's frequency span and the
					// analysis span. appliedWOK reports whether that calculation was acceptable.
					double thisY = well == null || well.M == null ? double.NaN : m.ValueFor(Doc.Settings, well, well.M, Math.Max(sweep.FMin, Doc.Settings.AnalyseFMin), Math.Min(sweep.FMax, Doc.Settings.AnalyseFMax), out appliedWOK);

					TimeSpan ts = sweep.When.Subtract(dataStart);
					int x = (int)ts.TotalSeconds;

					// Linear axes show values in chart units; for example, with a power of 3, a
					// stored 2500 is drawn as 2.5.
					if (!Doc.Settings.LeftScaleLogarithmic || m.WhichAxis == Model.Displayable.Axis.Right) {
						thisY = thisY / Math.Pow(10, m.StoredToLinGraphPower);
					}

					bool bad = double.IsNaN(thisY) || double.IsInfinity(thisY) || thisY <= 0;
					bool offScale = double.IsNaN(thisY) || double.IsInfinity(thisY) || Math.Abs(thisY) > 1e12;
					// NaN, infinite or values beyond ±1e12 are never plotted, and a logarithmic
					// left axis also drops zero and negative values, which a log scale cannot
					// show.
					bool skip = Doc.Settings.LeftScaleLogarithmic && m.WhichAxis == Model.Displayable.Axis.Left && bad ? true : offScale;

					// With manual limits, an out-of-range value is moved 1e3 beyond the limit so
					// it is drawn just off the plot rather than dropped; for example, with a
					// maximum of 100, a value of 250 becomes 1100.
					if (m.WhichAxis == Model.Displayable.Axis.Left && !Doc.Settings.LeftScaleLogarithmic && !Doc.Settings.MainLeftAuto) {
						if (thisY > Doc.Settings.MainLeftMax) {
							thisY = Doc.Settings.MainLeftMax + 1e3;
						} else if (thisY < Doc.Settings.MainLeftMin) {
							thisY = Doc.Settings.MainLeftMin - 1e3;
						}
					} else if (m.WhichAxis == Model.Displayable.Axis.Right && !Doc.Settings.MainRightAuto) {
						if (thisY > Doc.Settings.MainRightMax) {
							thisY = Doc.Settings.MainRightMax + 1e3;
						} else if (thisY < Doc.Settings.MainRightMin) {
							thisY = Doc.Settings.MainRightMin - 1e3;
						}
					}

					if (!skip) {
						// The first real point replaces the series' placeholder.
						if (DummyPoints.ContainsKey(ser)) {
							ser.Points.Remove(DummyPoints[ser]);
							DummyPoints.Remove(ser);
						}

						bool done = false;
						DataPoint p = new DataPoint(x, thisY);
						// A poor fit or a rejected value is either left as a gap or drawn as a red
						// cross, depending on HistoryChartOmitBad.
						if (!appliedWOK || !gofWOK) {
							if (Doc.Settings.HistoryChartOmitBad) {
								p.IsEmpty = true;
							} else {
								p.MarkerColor = Color.Red;
								p.MarkerSize = 5;
								p.MarkerStyle = MarkerStyle.Cross;
							}
						}

						for (int j = 0; j < ser.Points.Count; j++) {
							if (ser.Points[j].XValue == x) {
								ser.Points.RemoveAt(j);
								ser.Points.Insert(j, p);
								done = true;
								break;
							} else if (ser.Points[j].XValue > x) {
								ser.Points.Insert(j, p);
								done = true;
								break;
							}
						}
						if (!done) {
							ser.Points.Add(p);
						}

						// Clamped values also widen the trackers, so automatic scaling still sees
						// them.
						if (m.WhichAxis == Model.Displayable.Axis.Left) {
							MMY1.Value(thisY);
						} else {
							MMY2.Value(thisY);
						}
					}

					// The axis range follows the document's last sweep, so refitting an older sweep
					// leaves it as it is.
					UpdateXAxisTimeRanges((int)dataEnd.Subtract(dataStart).TotalSeconds);
				}
			}
		}

		/// <summary>
		/// Turns the tracked ranges into limits for every area, dummy areas included. On a
		/// logarithmic left axis, each end gets a 10% margin and is rounded out to a decade. For
		/// example, a minimum of 2300 becomes 2070 and rounds down to 1000, and a maximum of 45000
		/// becomes 49500 and rounds up to 100000. Manual limits in settings override either axis.
		/// </summary>
		private void SetChartScales() {

			if (Doc.Settings.LeftScaleLogarithmic) {
				// A logarithmic axis cannot start at zero or below, so empty or non-positive
				// ranges fall back to 10..100.
				if (MMY1.Max <= 0) {
					MMY1.Max = 100;
				}
				if (MMY1.Min <= 0) {
					MMY1.Min = 10;
				}
			}

			double ly;
			double ry;
			if (Doc.Settings.LeftScaleLogarithmic) {
				ly = Math.Pow(10, Math.Floor(Math.Log10(MMY1.Min * 0.9)));
				ry = Math.Pow(10, Math.Ceiling(Math.Log10(MMY1.Max * 1.1)));
			} else {
				ly = MMY1.Min;
				ry = MMY1.Max;
				Helper.ScaleRound(ref ly, ref ry);
			}

			double ly2 = MMY2.Min;
			double ry2 = MMY2.Max;
			Helper.ScaleRound(ref ly2, ref ry2);

			foreach (ChartArea c in historyChart.ChartAreas) {
				c.AxisY.Minimum = Doc.Settings.MainLeftAuto ? ly : Doc.Settings.MainLeftMin;
				c.AxisY.Maximum = Doc.Settings.MainLeftAuto ? ry : Doc.Settings.MainLeftMax;
				c.AxisY2.Minimum = Doc.Settings.MainRightAuto ? ly2 : Doc.Settings.MainRightMin;
				c.AxisY2.Maximum = Doc.Settings.MainRightAuto ? ry2 : Doc.Settings.MainRightMax;
			}
		}

		/// <summary>
		/// A full rebuild, which also resets both range trackers so the scales reflect only the
		/// current data.
		/// </summary>
		private void RedoHistoryChart() {
			SetupHistoryChart();
			foreach (Sweep s in Doc.Data.Sweeps) {
				AddSweepToChart(s);
			}
			SetChartScales();
		}

		#endregion

		#region File
		private void newToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("newToolStripMenuItem");
			if (!DirtyCheck()) {
				return;
			}
			// The scan is aborted directly before the document is replaced.
			if (Dev.Scanning) {
				Dev.AbortOperation();
			}
			PendingAdd.Clear();

			CloseOtherWindows();

			Doc.New(false);
			SetStatus(false);
			// The new settings' bias may differ from the device's offset, so the two are compared
			// again.
			CheckOffset();
		}

		/// <summary>
		/// Closing each window runs its Closed handler, which clears the matching field; closing
		/// the countdown also runs NextScanClosed.
		/// </summary>
		private void CloseOtherWindows() {
			Form[] toClose = new Form[] { NextScan, SweepsWindow, EISNyquistWindow, EISBodeWindow, DVMWindow, NotesEditorWindow, ModellerWindow };
			foreach (Form f in toClose) {
				if (f != null) {
					f.Close();
				}
			}
		}

		private void saveReadingsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("saveReadingsToolStripMenuItem");
			exportReadingsSaveAs.FileName = "";
			if (exportReadingsSaveAs.ShowDialog() != DialogResult.OK) {
				return;
			}
			Export x = new Export(Doc);
			// FilterIndex is 1-based in the designer's filter order: 1 is Excel, 2 is
			// tab-separated and 3 is comma-separated.
			if (exportReadingsSaveAs.FilterIndex == 1) {
				x.ExportExcel(exportReadingsSaveAs.FileName);
			} else {
				x.ExportText(exportReadingsSaveAs.FileName, exportReadingsSaveAs.FilterIndex == 2 ? "\t" : ",");
			}
		}

		private void exportGraphsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("exportGraphsToolStripMenuItem");
			saveImage.FileName = "";
			if (saveImage.ShowDialog() != DialogResult.OK) {
				return;
			}
			// Index 1 is the PNG entry of the designer filter.
			Helper.SaveGraph(historyChart, saveImage.FileName, saveImage.FilterIndex == 1);
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("saveAsToolStripMenuItem");
			DoSaveAs(false);
		}

		/// <summary>
		/// The settings flag only preselects the filter. Whether settings alone are saved depends
		/// on the filter the user leaves chosen.
		/// </summary>
		private bool DoSaveAs(bool settings) {
			Logger.Log("DoSaveAs");
			saveFileDialog.FileName = "";
			saveFileDialog.FilterIndex = settings ? 2 : 1;
			if (saveFileDialog.ShowDialog() != DialogResult.OK) {
				return false;
			}

			return SaveToFile(saveFileDialog.FileName, saveFileDialog.FilterIndex == 2);
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("saveToolStripMenuItem");
			DoSave();
		}

		private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("saveSettingsToolStripMenuItem");
			DoSaveAs(true);
		}


		/// <summary>
		/// Saves to the current file when it has a name, and otherwise asks for one. The return
		/// value feeds DirtyCheck.
		/// </summary>
		private bool DoSave() {
			Logger.Log("DoSave()");
			if (!string.IsNullOrEmpty(Doc.CurrentFilename)) {
				return SaveToFile(Doc.CurrentFilename, false);
			}
			return DoSaveAs(false);
		}

		/// <summary>
		/// Save errors are logged and shown and reported as false, so DirtyCheck keeps the document
		/// open.
		/// </summary>
		private bool SaveToFile(string filename, bool settingsOnly) {
			Logger.Log("SaveToFile(" + filename + "," + (settingsOnly ? "true" : "false") + ")");
			try {
				Doc.SaveTQFile(filename, settingsOnly);
				FillRecentFiles();
				return true;
			} catch (Exception ex) {
				string s = "Error saving\n" + ex.Message;
				Logger.Log(s);
				MessageBox.Show(s, OriginalTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		private void parameterSelectorToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("parameterSelectorToolStripMenuItem");
			ParameterSelector f = new ParameterSelector(Doc);
			f.ShowDialog();
		}
		#endregion

		#region Setup
		/// <summary>
		/// Keeps one Bode window and one Nyquist window. An open one is restored and focused, and a
		/// new one receives the menu wiring and the currently selected sweep.
		/// </summary>
		private void OpenEIS(bool bodeMode) {
			Logger.Log("OpenEIS(" + (bodeMode ? "true" : "false") + ")");
			EIS e = bodeMode ? EISBodeWindow : EISNyquistWindow;
			if (e != null) {
				if (e.WindowState == FormWindowState.Minimized) {
					e.WindowState = FormWindowState.Normal;
				}
				e.BringToFront();
				e.Focus();
				return;
			}

			e = new EIS(Doc, bodeMode);
			if (bodeMode) {
				EISBodeWindow = e;
			} else {
				EISNyquistWindow = e;
			}
			AddHandlers(e);
			e.FormClosed += EISClosed;
			e.Show();
			dgvResults_SelectionChanged(null, null);
		}

		#endregion

		#region Sweeps and Model
		/// <summary>
		/// A new Sweeps window shows the sweep in progress if there is one, and otherwise the
		/// selected row's sweep.
		/// </summary>
		private void OpenSweeps() {
			Logger.Log("OpenSweeps");
			if (SweepsWindow != null) {
				if (SweepsWindow.WindowState == FormWindowState.Minimized) {
					SweepsWindow.WindowState = FormWindowState.Normal;
				}
				SweepsWindow.BringToFront();
				SweepsWindow.Focus();
				return;
			}

			SweepsWindow = new Sweeps(Doc);
			AddHandlers(SweepsWindow);
			SweepsWindow.FormClosed += SweepsClosed;
			SweepsWindow.Show();
			SweepsWindow.ShowSweep(Dev.SweepResult ?? FirstSelectedSweep());
		}

		/// <summary>
		/// After opening, the DVM window is sent the selected sweep through the grid's selection
		/// handler.
		/// </summary>
		private void OpenDVM() {
			Logger.Log("OpenDVM");
			if (DVMWindow == null) {
				DVMWindow = new DVM(Doc);
				AddHandlers(DVMWindow);
				DVMWindow.Closed += DVMClosed;
				DVMWindow.Show();
			}
			if (DVMWindow.WindowState == FormWindowState.Minimized) {
				DVMWindow.WindowState = FormWindowState.Normal;
			}
			DVMWindow.BringToFront();
			dgvResults_SelectionChanged(null, null);
		}

		/// <summary>
		/// Clicks from the main menu carry no Tag, so the sweep comes from the selected grid row.
		/// Clicks from a child window use that window's current sweep.
		/// </summary>
		private void modellerToolStripMenuItem_Click(object sender, EventArgs e) {
			ToolStripMenuItem tsp = sender as ToolStripMenuItem;
			Form origin = tsp != null ? tsp.Tag as Form : null;
			Sweep s = null;
			if (origin is IWindowSelection) {
				s = (origin as IWindowSelection).CurrentSweep;
			}

			if (s == null) {
				s = FirstSelectedSweep();
			}

			OpenModeller(s, null);
		}

		/// <summary>
		/// An open Modeller loads the given sweep, even a null one. A new Modeller is created only
		/// when a sweep is given.
		/// </summary>
		public void OpenModeller(Sweep sweep, Sweep.Well well) {
			Logger.Log("OpenModeller");
			if (ModellerWindow != null) {
				if (ModellerWindow.WindowState == FormWindowState.Minimized) {
					ModellerWindow.WindowState = FormWindowState.Normal;
				}
				ModellerWindow.LoadModel(sweep, well);
				ModellerWindow.BringToFront();
				ModellerWindow.Focus();
				return;
			}

			if (sweep != null) {
				ModellerWindow = new Modeller(Doc, sweep, well);
				ModellerWindow.FormClosed += ModellerClosed;
				AddHandlers(ModellerWindow);
				ModellerWindow.Show();
			}
		}

		private void ModellerClosed(object sender, EventArgs e) {
			Logger.Log("ModellerClosed");
			ModellerWindow = null;
		}

		private void SweepsClosed(object sender, EventArgs e) {
			Logger.Log("SweepsClosed");
			SweepsWindow = null;
		}

		/// <summary>
		/// Any sender other than the Bode window clears the Nyquist field.
		/// </summary>
		private void EISClosed(object sender, EventArgs e) {
			Logger.Log("EISClosed");
			if (sender == EISBodeWindow) {
				EISBodeWindow = null;
			} else {
				EISNyquistWindow = null;
			}
		}

		#endregion

		#region Windows

		/// <summary>
		/// The port is released for the update dialog. Asking for the version afterwards leads,
		/// through HaveVersion, to the version check again.
		/// </summary>
		private void firmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("firmwareUpdateToolStripMenuItem");
			Dev.Disconnect();
			Firmware.Update f = new Firmware.Update(Doc.COMPort);
			f.ShowDialog();
			Dev.GetVersionAndSerial();
		}

		private void sampleToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("sampleToolStripMenuItem");
			if (!DirtyCheck()) {
				return;
			}
			if (Dev.Scanning) {
				StopSweep();
			}
			PendingAdd.Clear();
			Doc.LoadSample();
			SetStatus(false);
		}


		private void sweepsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("sweepsToolStripMenuItem");
			OpenSweeps();
		}
		/// <summary>
		/// The edited row's index is used directly as the sweep index, which relies on the grid
		/// being unsortable and in sweep order. Only the comment column is editable, and a null
		/// value is stored as an empty comment.
		/// </summary>
		private void dgvResults_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			int index = e.RowIndex;
			if (index >= Doc.Data.Sweeps.Count) {
				return;
			}

			Sweep s = Doc.Data.Sweeps[index];

			DataGridViewCell cell = dgvResults.Rows[e.RowIndex].Cells[e.ColumnIndex];
			s.Comment = cell.Value as string ?? "";

			Doc.SetDirty(true);
		}

		/// <summary>
		/// The steps run in order: ask to save (cancelling keeps the form open), wait for any
		/// autosave, then stop the fitting worker. Only after that are the device released, the
		/// recovery file deleted and the log closed.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
			Logger.Log("FormClosing()");

			StackTrace t = new StackTrace();
			Logger.Log(t.ToString());

			if (!DirtyCheck()) {
				e.Cancel = true;
				return;
			}

			if (AutoSaveThread != null) {
				Logger.Log("waiting for autosave to complete");
				// Join does not depend on AutoSaveDone, which cannot run while the UI thread waits
				// here; the thread ends right after posting it.
				AutoSaveThread.Join();
				Logger.Log("autosave wait done");
			}

			Logger.Log("waiting for background worker to finish");
			Quitting = true;
			DateTime start = DateTime.Now;
			// Polls every 100 ms for up to 5 s until the worker clears Quitting.
			while (Quitting && DateTime.Now.Subtract(start).TotalSeconds < 5) {
				Thread.Sleep(100);
			}
			Logger.Log("background worker wait done");

			Dev.Disconnect();
			// After a normal close, the next start offers no recovery.
			File.Delete(RecoveryFile());
			Logger.Log("FormClosing() done");
			Logger.Close();
		}
		#endregion

		/// <summary>
		/// Reads the sweep index from the last column of the selected row's DataRow rather than
		/// from the grid position. Returns null with no selection, with fewer than two columns,
		/// with a non-integer value or with an index past the last sweep.
		/// </summary>
		private Sweep FirstSelectedSweep() {
			DataGridViewSelectedRowCollection collection = dgvResults.SelectedRows;
			if (collection.Count > 0) {
				DataGridViewRow r = collection[0];
				DataRow row = ((DataRowView)r.DataBoundItem).Row;
				int indexOfLastColumn = row.ItemArray.Length - 1;
				if (indexOfLastColumn < 1 || !(row[indexOfLastColumn] is int)) {
					return null;
				}
				int rowIndex = (int)row[indexOfLastColumn];
				if (rowIndex < Doc.Data.Sweeps.Count) {
					return Doc.Data.Sweeps[rowIndex];
				}
			}
			return null;
		}

		/// <summary>
		/// Sends the selected sweep to the open plot windows with the second argument false, unlike
		/// the true used for new fits, and enables the Modeller item only when a sweep is selected.
		/// </summary>
		private void dgvResults_SelectionChanged(object sender, EventArgs e) {
			Sweep s = FirstSelectedSweep();
			modellerToolStripMenuItem.Enabled = s != null;
			if (EISNyquistWindow != null) {
				EISNyquistWindow.ShowSweep(s, false);
			}
			if (EISBodeWindow != null) {
				EISBodeWindow.ShowSweep(s, false);
			}
			if (DVMWindow != null) {
				DVMWindow.ShowSweep(s, false);
			}
		}

		/// <summary>
		/// Checking asks for a log file. Cancelling unchecks the item, which raises this event
		/// again and takes the closing branch. An opened log starts with a copy of the current
		/// settings, written to a temporary file that is deleted afterwards.
		/// </summary>
		private void loggingToolStripMenuItem_CheckStateChanged(object sender, EventArgs e) {
			if (loggingToolStripMenuItem.Checked) {
				if (logFileDialog.ShowDialog() != DialogResult.OK) {
					loggingToolStripMenuItem.Checked = false;
				} else {
					Logger.Open(logFileDialog.FileName);
					string f = System.IO.Path.GetTempPath() + "lanleRa.Uncompressed.tqset";
					Doc.Settings.SaveToFile(f);
					Logger.Include(f);
					File.Delete(f);
					Logger.Separator();
				}
			} else {
				Logger.Log("User requested close log file");
				Logger.Close();
			}
		}

		private void crashNowToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("crashNowToolStripMenuItem");
			// Raises a deliberate unhandled exception. The item is visible only when Help is
			// opened with Shift held.
			throw new Exception("Test crash");
		}

		private void selfTestToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("selfTestToolStripMenuItem");
			Dev.Disconnect();
			SelfTest t = new SelfTest(Dev);
			t.ShowDialog();
		}

		/// <summary>
		/// ChartSetup edits settings in place. On OK every open chart window is set up again, the
		/// history chart is rebuilt and the document recalculates its results.
		/// </summary>
		private void chartScalesToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("chartScalesToolStripMenuItem");
			ChartSetup f = new ChartSetup(Doc.Settings);
			f.ShowDialog();
			if (f.DialogResult != DialogResult.OK) {
				return;
			}
			Doc.SetDirty(true);
			if (EISNyquistWindow != null) {
				EISNyquistWindow.SetupChart();
			}
			if (ModellerWindow != null) {
				ModellerWindow.ChartSettingsChanged();
			}
			if (EISBodeWindow != null) {
				EISBodeWindow.SetupChart();
			}
			if (SweepsWindow != null) {
				SweepsWindow.SetupChart();
			}
			RedoHistoryChart();

			Doc.RecalculateAndRefill(false);
		}

		private void dVMToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("dVMToolStripMenuItem");
			OpenDVM();
		}

		private void DVMClosed(object sender, EventArgs eventArgs) {
			Logger.Log("DVMClosed");
			DVMWindow = null;
		}

		private void NotesEditorClosed(object sender, EventArgs eventArgs) {
			Logger.Log("NotesEditorClosed");
			NotesEditorWindow = null;
		}

		private void notesToolStripMenuItem1_Click(object sender, EventArgs e) {
			Logger.Log("notesToolStripMenuItem");
			OpenNotes();
		}

		/// <summary>
		/// A single notes window, created on first use and brought forward afterwards.
		/// </summary>
		private void OpenNotes() {
			Logger.Log("OpenNotes");
			if (NotesEditorWindow == null) {
				NotesEditorWindow = new NotesEditor(Doc, Dev);
				AddHandlers(NotesEditorWindow);
				NotesEditorWindow.Closed += NotesEditorClosed;
				NotesEditorWindow.Show();
			}
			NotesEditorWindow.BringToFront();
		}

		/// <summary>
		/// Copies the selected rows, by grid index, as tab-separated text to the clipboard.
		/// </summary>
		private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("copyToolStripMenuItem");

			Export x = new Export(Doc);
			List<int> toWrite = new List<int>();
			foreach (DataGridViewRow r in dgvResults.Rows) {
				if (r.Selected) {
					toWrite.Add(r.Index);
				}
			}

			using (MemoryStream s = new MemoryStream()) {
				x.ExportTextToStream(new StreamWriter(s), "\t", toWrite.ToArray());
				// The stream is rewound so that the reader starts at the beginning of the written
				// text.
				s.Position = 0;
				StreamReader sr = new StreamReader(s);
				Clipboard.SetText(sr.ReadToEnd());
			}
		}

		private void selectAllToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("selectAll");
			dgvResults.SelectAll();
		}

		private void DVMtoolStripMenuItem3_Click(object sender, EventArgs e) {
			Logger.Log("dvm");
			OpenDVM();
		}

		private void exportRawDataToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("exportRawDataToolStripMenuItem");
			exportReadingsSaveAs.FileName = "";
			if (exportReadingsSaveAs.ShowDialog() != DialogResult.OK) {
				return;
			}
			Export x = new Export(Doc);
			if (exportReadingsSaveAs.FilterIndex == 1) {
				x.ExportRawExcel(exportReadingsSaveAs.FileName, null, -1);
			} else {
				x.ExportRawText(exportReadingsSaveAs.FileName, exportReadingsSaveAs.FilterIndex == 2 ? "\t" : ",", null, -1);
			}
		}

		/// <summary>
		/// Holding Shift while opening Help reveals the hidden test and diagnostic items; opening
		/// it without Shift hides them again.
		/// </summary>
		private void helpToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
			bool shiftDown = ModifierKeys == Keys.Shift;
			crashNowToolStripMenuItem.Visible = shiftDown;
			lotsOfFakeDataToolStripMenuItem.Visible = shiftDown;
			selfTestToolStripMenuItem.Visible = shiftDown;
			diagnosticsToolStripMenuItem.Visible = shiftDown;
			diagnosticsToolStripMenuItem.Visible = shiftDown;
			loggingToolStripMenuItem.Visible = shiftDown;
		}

		/// <summary>
		/// Runs on a worker thread. DoOneFit returns a sweep when it fitted one and null when there
		/// was nothing to do, and the loop sleeps 1 ms or 100 ms accordingly. Results go to the UI
		/// thread through BeginInvoke, and clearing Quitting at the end tells FormClosing that the
		/// worker has stopped.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
			while (!Quitting) {
				Sweep s = Doc != null && Doc.Data.Sweeps != null ? Doc.DoOneFit() : null;

				// Quitting is checked again after a fit, so no result is posted to a form that is
				// closing.
				if (Quitting) {
					break;
				}

				if (s != null) {
					BeginInvoke(Doc.SweepFitDone, new object[] { s });
					Thread.Sleep(1);
				} else {
					Thread.Sleep(100);
				}
			}

			Quitting = false;
		}

		/// <summary>
		/// Only the per-channel layout depends on the form height.
		/// </summary>
		private void Form1_SizeChanged(object sender, EventArgs e) {
			if (Doc.Settings != null && Doc.Settings.GraphPerChannel) {
				PositionMultichartAreas();
			}
		}

		private void timer1_Tick(object sender, EventArgs e) {
			SetStatus(true);
			AddPendingSweeps();
			Dev.DoSerialProcessing();
		}

		/// <summary>
		/// Plots every queued sweep, then rescales once for the whole batch.
		/// </summary>
		private void AddPendingSweeps() {
			if (PendingAdd.Count == 0) {
				return;
			}
			while (PendingAdd.Count > 0) {
				Sweep s = PendingAdd.Dequeue();
				AddSweepToChart(s);
			}
			SetChartScales();
		}

		private void lotsOfFakeDataToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("sampleToolStripMenuItem");
			if (!DirtyCheck()) {
				return;
			}
			PendingAdd.Clear();
			Doc.LotsOfFakeData();
		}

		private void NotesToolStripMenuItem2_Click(object sender, EventArgs e) {
			Logger.Log("NotesToolStripMenuItem2");
			OpenNotes();
		}

		/// <summary>
		/// The title shows the file name, an asterisk when the document is dirty, then the original
		/// title; for example "run1.tq* - " followed by OriginalTitle.
		/// </summary>
		private void FilenameChanged() {
			string n = string.IsNullOrEmpty(Doc.CurrentFilename) ? "Untitled" : new FileInfo(Doc.CurrentFilename).Name;
			string dirty = Doc.Dirty ? "*" : "";
			Text = n + dirty + " - " + OriginalTitle;
		}


		/// <summary>
		/// Without a COM port there is no hardware, so the form only analyses loaded data.
		/// </summary>
		private bool AnalysisMode {
			get { return string.IsNullOrEmpty(Doc.COMPort); }
		}

		private void Form1_Shown(object sender, EventArgs e) {
			// Under Mono the grid makes its columns afresh when the form is shown, so the table
			// is set up again now.
			SetupResultsTable();

			// DeviceSelect may ask for a port. Refusing it closes the application.
			DeviceSelect f = new DeviceSelect(Doc);
			if (f.NeedToShowDialog) {
				DialogResult r = f.ShowDialog();
				if (r != DialogResult.OK) {
					Close();
					return;
				}
			}

			bool hasHardware = !AnalysisMode;
			firmwareUpdateToolStripMenuItem.Enabled = hasHardware;
			selfTestToolStripMenuItem.Enabled = hasHardware;
			SetRunStopButton(Properties.Resources.play, "S&tart", hasHardware);
			// Requesting the version triggers VersionCheckFunc through HaveVersion. The device
			// bias starts at 0.
			if (hasHardware) {
				Dev.GetVersionAndSerial();
				Dev.SetOffset(0);
			}

			SetStatus(false);

			// A recovery file is loaded as an untitled, dirty document, so the user must save it
			// explicitly.
			if (File.Exists(RecoveryFile()) && DialogResult.Yes == MessageBox.Show("A recovery file exists.  Would you like to load it?", "lanleRa", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
				Doc.LoadTQFile(RecoveryFile(), false);
				Doc.CurrentFilename = null;
				Doc.SetDirty(true);
			}
		}

		private void defaultSettingsToolStripMenuItem_Click(object sender, EventArgs e) {
			DefaultSettings f = new DefaultSettings(Doc);
			f.ShowDialog();
		}

		/// <summary>
		/// Doc.RTCellOK holds one flag for each row and column. Cells marked false are drawn in red
		/// italics, and indexes outside that array are left unstyled.
		/// </summary>
		private void dgvResults_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			DataRow r = Doc.ResultsTab.Rows[e.RowIndex];
			if (r == null) {
				return;
			}
			if (Doc.RTCellOK == null || Doc.RTCellOK.Count <= e.RowIndex || Doc.RTCellOK[e.RowIndex].Length <= e.ColumnIndex) {
				return;
			}
			if (Doc.RTCellOK[e.RowIndex][e.ColumnIndex]) {
				return;
			}

			e.CellStyle.ForeColor = Color.Red;
			if (ItalicFont == null) {
				ItalicFont = new Font(e.CellStyle.Font, FontStyle.Italic);
			}
			e.CellStyle.Font = ItalicFont;
		}

		/// <summary>
		/// Lists only files that still exist, numbered with mnemonics &amp;1, &amp;2 and so on in
		/// list order. Missing files do not use up a number, and the menu is disabled when no file
		/// is left.
		/// </summary>
		private void FillRecentFiles() {
			recentFilesToolStripMenuItem.DropDownItems.Clear();
			int i = 1;
			foreach (string s in Doc.RecentFiles.List) {
				FileInfo fi = new FileInfo(s);
				if (!fi.Exists) {
					continue;
				}
				ToolStripItem item = new ToolStripMenuItem("&" + i++ + " " + fi.Name) { Tag = fi };
				item.Click += OpenRecentFile;
				recentFilesToolStripMenuItem.DropDownItems.Add(item);
			}

			recentFilesToolStripMenuItem.Enabled = recentFilesToolStripMenuItem.DropDownItems.Count > 0;
		}

		/// <summary>
		/// The file is opened only after DirtyCheck allows the current document to be discarded.
		/// </summary>
		private void OpenRecentFile(object sender, EventArgs e) {
			ToolStripItem item = sender as ToolStripItem;
			if (sender == null) {
				return;
			}
			FileInfo fi = item.Tag as FileInfo;
			if (fi == null) {
				return;
			}

			if (!DirtyCheck()) {
				return;
			}
			OpenFileNow(fi.FullName);
		}

		/// <summary>
		/// Any file drop is accepted here; the content is checked only when the file loads.
		/// </summary>
		private void Form1_DragEnter(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Only the first dropped file is opened.
		/// </summary>
		private void Form1_DragDrop(object sender, DragEventArgs e) {
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			if (files.Length > 0) {
				if (!DirtyCheck()) {
					return;
				}
				OpenFileNow(files[0]);
			}
		}

		private void diagnosticsToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("diagnosticsToolStripMenuItem_Click");
			new Diagnostics(Dev).ShowDialog();
		}

		private void bodeWindowToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("bodeWindowToolStripMenuItem_Click");
			OpenEIS(true);
		}

		private void nyquistWindowToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("nyquistWindowToolStripMenuItem_Click");
			OpenEIS(false);
		}

		private void bodeToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("bodeToolStripMenuItem_Click");
			OpenEIS(true);
		}

		private void nyquistToolStripMenuItem_Click(object sender, EventArgs e) {
			Logger.Log("nyquistToolStripMenuItem_Click");
			OpenEIS(false);
		}

		/// <summary>
		/// Converts the click's X pixel to seconds and selects the sweep that started nearest that
		/// time. For example, with sweeps at 0, 60 and 120 s, a click at 100 s gives distances of
		/// 100, 40 and 20 and selects sweep 2. Ties keep the earlier sweep, and the grid row is
		/// chosen by that sweep index.
		/// </summary>
		private void historyChart_MouseClick(object sender, MouseEventArgs e) {
			if (Doc.Data.Sweeps.Count == 0) {
				return;
			}

			HitTestResult[] hits = historyChart.HitTest(e.X, e.Y, false, new ChartElementType[] { ChartElementType.PlottingArea });
			foreach (HitTestResult hit in hits) {
				if (hit.ChartElementType != ChartElementType.PlottingArea) {
					continue;
				}
				
				double time = hit.ChartArea.AxisX.PixelPositionToValue(e.X);

				int nearest = 0;
				double mindist = 0;
				bool first = true;
				DateTime start = Doc.Data.Sweeps[0].When;
				for (int i = 0; i < Doc.Data.Sweeps.Count; i++) {
					Sweep s = Doc.Data.Sweeps[i];
					double dist = Math.Abs(time - s.When.Subtract(start).TotalSeconds);
					if (dist < mindist || first) {
						mindist = dist;
						nearest = i;
						first = false;
					}
				}
				SelectResult(nearest);
			}
		}

		/// <summary>
		/// BiasControl may change the device's offset, so the status bar's bias label is refreshed
		/// afterwards.
		/// </summary>
		private void biasToolStripMenuItem_Click(object sender, EventArgs e) {
			new BiasControl(Dev, Doc).ShowDialog();
			SetStatus(false);
		}

		/// <summary>
		/// The sender's position in this array gives a zero-based column, so "Column 1" sends 0 and
		/// "Column 12" sends 11. Unknown senders are ignored.
		/// </summary>
		private void MenuColumnSelected(object sender, EventArgs e) {
			object[] controls = new object[] {
			col1ToolStripMenuItem, col2ToolStripMenuItem, col3ToolStripMenuItem,
			col4ToolStripMenuItem, col5ToolStripMenuItem, col6ToolStripMenuItem,
			col7ToolStripMenuItem, col8ToolStripMenuItem, col9ToolStripMenuItem,
			col10ToolStripMenuItem, col11ToolStripMenuItem, col12ToolStripMenuItem
			};
			int i = Array.IndexOf(controls, sender);
			if (i < 0 || i > 11) {
				return;
			}

			Dev.ColSelect(i);
		}

		private void plateViewToolStripMenuItem1_Click(object sender, EventArgs e) {
			new Plate96(Dev, Doc).ShowDialog();
		}
		#region Autosave
		private delegate void AutoSaveDoneDel();
		/// <summary>
		/// Runs on the UI thread and allows the next autosave to start.
		/// </summary>
		private void AutoSaveDoneFunc() {
			AutoSaveThread = null;
		}

		/// <summary>
		/// A fixed name in the temp folder, shared by every run of the program.
		/// </summary>
		private string RecoveryFile() {
			return Path.Combine(Path.GetTempPath(), "lanleRa Recovery.tq");
		}

		/// <summary>
		/// The data is written to a temporary file first and then moved into place, so a failed
		/// write leaves the previous recovery file untouched. AutoSaveDone is posted whatever the
		/// outcome, so a later result can try again.
		/// </summary>
		private void AutoSave(object data) {
			Logger.Log("AutoSave thread running");
			TQData t = (TQData)data;
			if (t != null) {
				string recoverFile = RecoveryFile();
				string tempFile = recoverFile + ".temp";
				// A recovery file that cannot be written (disk full, file locked) is skipped; the
				// next result tries again.
				try {
					if (File.Exists(tempFile)) {
						File.Delete(tempFile);
					}
					t.SaveToZip(tempFile);
					if (File.Exists(recoverFile)) {
						File.Delete(recoverFile);
					}
					File.Move(tempFile, recoverFile);
				} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
					Logger.Log("AutoSave failed: " + e.Message);
				}
			}
			Logger.Log("AutoSave thread done");
			BeginInvoke(AutoSaveDone);
		}

		/// <summary>
		/// The thread works on a clone, so the UI can keep changing Doc.Data during the save. A
		/// result that arrives while a save is running is skipped, and the next result saves the
		/// data again.
		/// </summary>
		private void DoAutoSave() {
			if (AutoSaveThread != null) {
				Logger.Log("DoAutoSave: Autosave already underway, ignoring");
				return;
			}
			AutoSaveThread = new Thread(AutoSave) { Name = "AutoSave" };
			AutoSaveThread.Start(Doc.Data.Clone());
		}

		#endregion

		/// <summary>
		/// Strips control characters from edited comments, so "a\tb" is stored as "ab". Null or
		/// empty values and other columns are left as they are.
		/// </summary>
		private void dgvResults_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
			if (dgvResults.Columns[e.ColumnIndex].Name != Doc.CommentColumnName) {
				return;
			}

			string val = e.Value as string;
			if (string.IsNullOrEmpty(val)) {
				return;
			}

			StringBuilder building = new StringBuilder();
			foreach (char c in val) {
				if (Char.IsControl(c)) {
					continue;
				}
				building.Append(c);
			}

			e.Value = building.ToString();
			e.ParsingApplied = true;
		}
	}
}
