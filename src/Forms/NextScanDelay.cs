using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// Counts down to the next scan of a run, with Scan Now and Stop
	/// </summary>
	internal class NextScanDelay : Form
	{
		/// <summary>
		/// When the window has closed: true to scan (the countdown ran out, or Scan Now), false to
		/// stop the run
		/// </summary>
		public bool ScanNow;

		private int Seconds;
		private Label lblCountdown;
		private Timer timer1;

		public NextScanDelay(int seconds)
		{
			Seconds = seconds;
			InitializeComponent();
			Icon = Properties.Resources.app;
			ShowCountdown();
			timer1.Start();
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(244, 83);
			lblCountdown = new Label() { AutoSize = true, Location = new Point(12, 15) };
			Button bnScanNow = new Button() { Text = "Scan Now", Location = new Point(76, 48), Size = new Size(75, 23) };
			bnScanNow.Click += bnScanNow_Click;
			Button bnStop = new Button() { Text = "Stop", Location = new Point(157, 48), Size = new Size(75, 23) };
			bnStop.Click += bnStop_Click;
			timer1 = new Timer() { Interval = 1000 };
			timer1.Tick += timer1_Tick;

			Controls.AddRange(new Control[] { lblCountdown, bnScanNow, bnStop });
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Next Scan";
			FormClosed += (s, e) => timer1.Stop();
		}

		private void ShowCountdown()
		{
			lblCountdown.Text = "Next scan in " + Seconds + " s";
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			Seconds--;
			if (Seconds <= 0)
			{
				ScanNow = true;
				Close();
				return;
			}
			ShowCountdown();
		}

		private void bnScanNow_Click(object sender, EventArgs e)
		{
			ScanNow = true;
			Close();
		}

		private void bnStop_Click(object sender, EventArgs e)
		{
			ScanNow = false;
			Close();
		}
	}
}
