using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// Saves the current settings as the defaults new documents start from, or returns the
	/// defaults to the built-in ones
	/// </summary>
	internal class DefaultSettings : Form
	{
		private readonly Doc Doc;
		private Button bnSave;
		private Button bnRestore;
		private Button bnCancel;

		public DefaultSettings(Doc doc)
		{
			Doc = doc;
			InitializeComponent();
			Icon = Properties.Resources.app;
			bnRestore.Enabled = File.Exists(TQSettings.DefaultSettingsFile());
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(324, 138);
			Label label = new Label() { Text = "New documents start from the default settings.", AutoSize = true, Location = new Point(12, 12) };
			bnSave = new Button() { Text = "Save the current settings as the defaults", Location = new Point(12, 38), Size = new Size(300, 23) };
			bnSave.Click += bnSave_Click;
			bnRestore = new Button() { Text = "Return to the built-in defaults", Location = new Point(12, 68), Size = new Size(300, 23) };
			bnRestore.Click += bnRestore_Click;
			bnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 106), Size = new Size(75, 23) };

			Controls.AddRange(new Control[] { label, bnSave, bnRestore, bnCancel });
			CancelButton = bnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Default Settings";
		}

		private void bnSave_Click(object sender, EventArgs e)
		{
			Doc.Settings.SaveToFile(TQSettings.DefaultSettingsFile());
			DialogResult = DialogResult.OK;
			Close();
		}

		private void bnRestore_Click(object sender, EventArgs e)
		{
			File.Delete(TQSettings.DefaultSettingsFile());
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
