using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// The program's name and version
	/// </summary>
	internal class About : Form
	{
		private Label lblVersion;

		public About()
		{
			InitializeComponent();
			Icon = Properties.Resources.app;
			lblVersion.Text = Helper.VerString();
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(284, 106);
			PictureBox pbIcon = new PictureBox() { Image = Properties.Resources.app.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(12, 12) };
			Label lblName = new Label() { Text = "MisaTro lanleRa", AutoSize = true, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Location = new Point(60, 12) };
			lblVersion = new Label() { AutoSize = true, Location = new Point(62, 40) };
			Button bnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(197, 74), Size = new Size(75, 23) };

			Controls.AddRange(new Control[] { pbIcon, lblName, lblVersion, bnOK });
			AcceptButton = bnOK;
			CancelButton = bnOK;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About lanleRa";
		}
	}
}
