using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// The scan, the repeats and the sync output. While scanning the scan cannot be changed.
	/// </summary>
	internal class HardwareSetup : Form
	{
		/// <summary>
		/// The largest number of frequencies Device.DoScan sends
		/// </summary>
		private const int MaxSteps = 64;
		/// <summary>
		/// Seconds in each of Helper.NiceTime's units, in the order of TimeUnits
		/// </summary>
		private static readonly int[] UnitSeconds = new int[] { 1, 60, 3600, 86400 };

		private readonly TQSettings Settings;
		private readonly bool Scanning;

		private GroupBox gbScan;
		private TextBox txtScanMin;
		private TextBox txtScanMax;
		private TextBox txtSteps;
		private TextBox txtSettle;
		private TextBox txtSweepTime;
		private TextBox txtApplymV;
		private TextBox txtOffset;
		private CheckBox cbNoDelay;
		private TextBox txtBetweenStarts;
		private ComboBox cbUnits;
		private CheckBox cbInfinite;
		private TextBox txtStopAfter;
		private CheckBox cbSyncSignals;
		private ComboBox cbSyncPort;
		private Label lblError;
		private Button bnOK;
		private Button bnCancel;

		public HardwareSetup(TQSettings settings, bool scanning)
		{
			Settings = settings;
			Scanning = scanning;
			InitializeComponent();
			Icon = Properties.Resources.app;

			txtScanMin.Text = Settings.ScanMin.ToString();
			txtScanMax.Text = Settings.ScanMax.ToString();
			txtSteps.Text = Settings.Steps.ToString();
			txtSettle.Text = Settings.Settle.ToString();
			txtSweepTime.Text = Settings.SweepTime.ToString();
			txtApplymV.Text = Settings.ApplymV.ToString();
			txtOffset.Text = Settings.Offset.ToString();
			gbScan.Enabled = !Scanning;

			TQSettings.Repeat r = Settings.Repeats;
			Helper.NiceTime n = new Helper.NiceTime(r.SecondsBetweenStarts);
			foreach (Helper.NiceTime.TimeUnits u in Enum.GetValues(typeof(Helper.NiceTime.TimeUnits)))
			{
				cbUnits.Items.Add(u);
			}
			txtBetweenStarts.Text = n.Amount.ToString();
			cbUnits.SelectedItem = n.Units;
			cbNoDelay.Checked = r.NoDelay;
			txtStopAfter.Text = r.StopAfter.ToString();
			cbInfinite.Checked = r.Infinite;

			string[] ports = SerialPort.GetPortNames();
			Array.Sort(ports);
			cbSyncPort.Items.AddRange(ports);
			cbSyncPort.SelectedItem = Settings.SyncCOMPort;
			cbSyncSignals.Checked = Settings.SyncSignals;
			EnableControls(null, null);
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(344, 446);

			gbScan = new GroupBox() { Text = "Sweep", Location = new Point(12, 12), Size = new Size(320, 206) };
			txtScanMin = AddRow(gbScan, 0, "Lowest frequency", "Hz");
			txtScanMax = AddRow(gbScan, 1, "Highest frequency", "Hz");
			txtSteps = AddRow(gbScan, 2, "Steps per decade", "");
			txtSettle = AddRow(gbScan, 3, "Settle time", "s");
			txtSweepTime = AddRow(gbScan, 4, "Sweep time", "s");
			txtApplymV = AddRow(gbScan, 5, "Amplitude", "mV");
			txtOffset = AddRow(gbScan, 6, "Bias offset", "mV");

			GroupBox gbRepeats = new GroupBox() { Text = "Repeats", Location = new Point(12, 224), Size = new Size(320, 110) };
			cbNoDelay = new CheckBox() { Text = "Start each sweep as soon as the last ends", AutoSize = true, Location = new Point(10, 20) };
			cbNoDelay.CheckedChanged += EnableControls;
			Label lblBetween = new Label() { Text = "Time between starts", AutoSize = true, Location = new Point(10, 46) };
			txtBetweenStarts = new TextBox() { Location = new Point(150, 43), Size = new Size(70, 20) };
			cbUnits = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(226, 43), Size = new Size(84, 21) };
			cbInfinite = new CheckBox() { Text = "Until stopped", AutoSize = true, Location = new Point(10, 74) };
			cbInfinite.CheckedChanged += EnableControls;
			Label lblStopAfter = new Label() { Text = "or stop after", AutoSize = true, Location = new Point(120, 77) };
			txtStopAfter = new TextBox() { Location = new Point(196, 74), Size = new Size(60, 20) };
			Label lblSweeps = new Label() { Text = "sweeps", AutoSize = true, Location = new Point(262, 77) };
			gbRepeats.Controls.AddRange(new Control[] { cbNoDelay, lblBetween, txtBetweenStarts, cbUnits, cbInfinite, lblStopAfter, txtStopAfter, lblSweeps });

			GroupBox gbSync = new GroupBox() { Text = "Sync output", Location = new Point(12, 340), Size = new Size(320, 52) };
			cbSyncSignals = new CheckBox() { Text = "Sync signals on port", AutoSize = true, Location = new Point(10, 22) };
			cbSyncSignals.CheckedChanged += EnableControls;
			cbSyncPort = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(180, 20), Size = new Size(130, 21) };
			gbSync.Controls.AddRange(new Control[] { cbSyncSignals, cbSyncPort });

			lblError = new Label() { ForeColor = Color.Red, AutoSize = true, Location = new Point(12, 396) };
			bnOK = new Button() { Text = "OK", Location = new Point(176, 414), Size = new Size(75, 23) };
			bnOK.Click += bnOK_Click;
			bnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(257, 414), Size = new Size(75, 23) };

			Controls.AddRange(new Control[] { gbScan, gbRepeats, gbSync, lblError, bnOK, bnCancel });
			AcceptButton = bnOK;
			CancelButton = bnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Hardware Setup";
		}

		/// <summary>
		/// A label, a box and its units on row n of the group
		/// </summary>
		private static TextBox AddRow(GroupBox gb, int n, string name, string units)
		{
			int y = 20 + n * 26;
			TextBox t = new TextBox() { Location = new Point(150, y), Size = new Size(100, 20) };
			gb.Controls.Add(new Label() { Text = name, AutoSize = true, Location = new Point(10, y + 3) });
			gb.Controls.Add(t);
			gb.Controls.Add(new Label() { Text = units, AutoSize = true, Location = new Point(256, y + 3) });
			return t;
		}

		private void EnableControls(object sender, EventArgs e)
		{
			txtBetweenStarts.Enabled = !cbNoDelay.Checked;
			cbUnits.Enabled = !cbNoDelay.Checked;
			txtStopAfter.Enabled = !cbInfinite.Checked;
			cbSyncPort.Enabled = cbSyncSignals.Checked;
		}

		private static bool ReadInt(TextBox t, out int v)
		{
			if (int.TryParse(t.Text, out v))
			{
				return true;
			}
			t.Focus();
			return false;
		}

		private void bnOK_Click(object sender, EventArgs e)
		{
			double scanMin = 0, scanMax = 0, settle = 0, sweepTime = 0, applymV = 0;
			int steps = 0, offset = 0, between = 0, stopAfter = 0;

			// Everything is read and checked first, so a refused dialog changes nothing.
			lblError.Text = "";
			if (!Scanning && (!Helper.ReadDouble(txtScanMin, out scanMin) || !Helper.ReadDouble(txtScanMax, out scanMax) || !ReadInt(txtSteps, out steps)
				|| !Helper.ReadDouble(txtSettle, out settle) || !Helper.ReadDouble(txtSweepTime, out sweepTime) || !Helper.ReadDouble(txtApplymV, out applymV)
				|| !ReadInt(txtOffset, out offset)))
			{
				lblError.Text = "Not a number";
				return;
			}
			// A box that its tick disables is not in use: it is not read, and its setting is kept.
			if ((!cbNoDelay.Checked && !ReadInt(txtBetweenStarts, out between)) || (!cbInfinite.Checked && !ReadInt(txtStopAfter, out stopAfter)))
			{
				lblError.Text = "Not a number";
				return;
			}
			if (!Scanning)
			{
				if (scanMin >= scanMax)
				{
					txtScanMin.Focus();
					lblError.Text = "The lowest frequency must be below the highest";
					return;
				}
				if (Device.CalculateSteps(scanMin, scanMax, steps).Length > MaxSteps)
				{
					txtSteps.Focus();
					lblError.Text = "Too many steps: at most " + MaxSteps + " in a sweep";
					return;
				}

				Settings.ScanMin = scanMin;
				Settings.ScanMax = scanMax;
				Settings.Steps = steps;
				Settings.Settle = settle;
				Settings.SweepTime = sweepTime;
				Settings.ApplymV = applymV;
				Settings.Offset = offset;
			}

			TQSettings.Repeat r = Settings.Repeats;
			r.NoDelay = cbNoDelay.Checked;
			if (!r.NoDelay)
			{
				r.SecondsBetweenStarts = between * UnitSeconds[cbUnits.SelectedIndex];
			}
			r.Infinite = cbInfinite.Checked;
			if (!r.Infinite)
			{
				r.StopAfter = stopAfter;
			}

			Settings.SyncSignals = cbSyncSignals.Checked;
			if (cbSyncPort.SelectedItem != null)
			{
				Settings.SyncCOMPort = (string)cbSyncPort.SelectedItem;
			}

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
