using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace lanleRa.Firmware
{
	/// <summary>
	/// Sends a new firmware (an Intel HEX file) to the evverenPod on the given port
	/// </summary>
	internal class Update : Form
	{
		public delegate void UpdatePercentDel(int percent);
		public UpdatePercentDel UpdatePercent;

		/// <summary>
		/// The signature at the start of every firmware image
		/// </summary>
		internal const UInt32 Signature = 0xA5C35A01;

		private string COMPort;
		private Updater Updater;
		private BackgroundWorker Worker;

		private Label lblPort;
		private Label lblVersion;
		private TextBox txtFile;
		private Button bnBrowse;
		private ProgressBar progressBar1;
		private Label lblMessage;
		private Button bnUpdate;
		private Button bnClose;
		private OpenFileDialog openHex;

		public Update(string comPort)
		{
			COMPort = comPort;
			InitializeComponent();
			Icon = Properties.Resources.app;

			UpdatePercent = new UpdatePercentDel(SetPercent);

			Worker = new BackgroundWorker();
			Worker.DoWork += Worker_DoWork;
			Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

			lblPort.Text = comPort;

			// Asks the device itself, since Device has let go of the port for the update.
			Updater.VersionInfo v = Updater.GetVersionFrom(comPort);
			if (v == null)
			{
				lblVersion.Text = "Cannot open the port";
			}
			else if (v.Firmware == -1)
			{
				lblVersion.Text = "No answer";
			}
			else
			{
				lblVersion.Text = v.Firmware + " (hardware " + v.Hardware + ")";
			}
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(424, 201);
			Label label1 = new Label() { Text = "Port:", AutoSize = true, Location = new Point(12, 15) };
			lblPort = new Label() { AutoSize = true, Location = new Point(120, 15) };
			Label label2 = new Label() { Text = "Current firmware:", AutoSize = true, Location = new Point(12, 38) };
			lblVersion = new Label() { AutoSize = true, Location = new Point(120, 38) };
			Label label3 = new Label() { Text = "&HEX file:", AutoSize = true, Location = new Point(12, 65) };
			txtFile = new TextBox() { Location = new Point(120, 62), Size = new Size(211, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			txtFile.TextChanged += txtFile_TextChanged;
			bnBrowse = new Button() { Text = "&Browse...", Location = new Point(337, 60), Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			bnBrowse.Click += bnBrowse_Click;
			progressBar1 = new ProgressBar() { Location = new Point(12, 96), Size = new Size(400, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			lblMessage = new Label() { Location = new Point(12, 127), Size = new Size(400, 34), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			bnUpdate = new Button() { Text = "&Update", Enabled = false, Location = new Point(256, 166), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			bnUpdate.Click += bnUpdate_Click;
			bnClose = new Button() { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(337, 166), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			openHex = new OpenFileDialog() { Filter = "Intel HEX (*.hex)|*.hex|All files (*.*)|*.*", Title = "Firmware" };

			Controls.AddRange(new Control[] { label1, lblPort, label2, lblVersion, label3, txtFile, bnBrowse, progressBar1, lblMessage, bnUpdate, bnClose });
			CancelButton = bnClose;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Firmware Update - lanleRa";
			FormClosing += Update_FormClosing;
		}

		private void SetPercent(int percent)
		{
			progressBar1.Value = percent;
		}

		private void txtFile_TextChanged(object sender, EventArgs e)
		{
			bnUpdate.Enabled = txtFile.Text.Length > 0;
		}

		private void bnBrowse_Click(object sender, EventArgs e)
		{
			if (openHex.ShowDialog() == DialogResult.OK)
			{
				txtFile.Text = openHex.FileName;
			}
		}

		private void bnUpdate_Click(object sender, EventArgs e)
		{
			if (!File.Exists(txtFile.Text))
			{
				MessageBox.Show("File not found: " + txtFile.Text, "lanleRa Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtFile.Focus();
				return;
			}
			byte[] data = File.ReadAllBytes(txtFile.Text);

			lblMessage.ForeColor = SystemColors.ControlText;
			lblMessage.Text = "Updating, please wait...";
			bnUpdate.Enabled = false;
			bnBrowse.Enabled = false;
			txtFile.Enabled = false;

			// The updater sets the progress to 0 through this form at once.
			Updater = new Updater(this, COMPort, data, Signature);
			Worker.RunWorkerAsync();
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			Updater.Go();
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				lblMessage.ForeColor = Color.Red;
				lblMessage.Text = "Failed: " + e.Error.Message;
			}
			else
			{
				lblMessage.ForeColor = Updater.IsError ? Color.Red : SystemColors.ControlText;
				lblMessage.Text = Updater.TheMessage;
			}
			bnUpdate.Enabled = true;
			bnBrowse.Enabled = true;
			txtFile.Enabled = true;
		}

		private void Update_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The dialog stays until the updater has let go of the port.
			if (Worker.IsBusy)
			{
				Updater.Stop = true;
				e.Cancel = true;
			}
		}
	}
}
