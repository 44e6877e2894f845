/*
 * Prompts the user while a device sweep runs: opening it asks the device to stop after the current
 * sweep, a timer closes it once scanning ends, Stop sets StopImmediately for the caller, and
 * Continue withdraws the stop-after-sweep request.
 */
using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal partial class SweepPromptStop : Form
	{
		private Device Dev;
		public bool StopImmediately;

		public SweepPromptStop(Device dev)
		{
			InitializeComponent();
			Dev = dev;
			Dev.ScanProgress += new Device.ScanProgressDel(ScanProgress);
			
			Icon = Properties.Resources.app;
			Dev.StopAfterSweep = true;
			timer1.Enabled = true;
			StopImmediately = false;

			progressBar1.Value = Dev.CurrentScanProgressPercent;
		}

		private void ScanProgress(int percent)
		{
			progressBar1.Value = percent;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			if(!Dev.Scanning)
				Close();
		}

		private void bnStopNow_Click(object sender, EventArgs e)
		{
			StopImmediately = true;
			Close();
		}

		private void bnContinue_Click(object sender, EventArgs e)
		{
			Dev.StopAfterSweep = false;
			StopImmediately = false;
			Close();
		}

		private void SweepPromptStop_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Detaching on close keeps later progress events from reaching this form.
			Dev.ScanProgress -= new Device.ScanProgressDel(ScanProgress);
		}
	}
}
