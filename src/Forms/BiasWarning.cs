using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// Asks which bias wins when an opened document's differs from the device's
	/// </summary>
	internal class BiasWarning : Form
	{
		public enum Choices { UseCurrent, ApplyNew, Ignore };

		/// <summary>
		/// UseCurrent keeps the device's bias, ApplyNew sends the document's, Ignore leaves both
		/// </summary>
		public Choices Response = Choices.Ignore;

		public BiasWarning(int deviceMv, int documentMv)
		{
			InitializeComponent(deviceMv, documentMv);
			Icon = Properties.Resources.app;
		}

		private void InitializeComponent(int deviceMv, int documentMv)
		{
			ClientSize = new Size(404, 103);
			Label label = new Label()
			{
				Text = "The document's bias (" + documentMv + " mV) differs from the bias the device applies now (" + deviceMv + " mV).",
				Location = new Point(12, 12),
				Size = new Size(380, 40)
			};
			Button bnUseCurrent = new Button() { Text = "Keep " + deviceMv + " mV", Location = new Point(12, 68), Size = new Size(120, 23) };
			bnUseCurrent.Click += (s, e) => Choose(Choices.UseCurrent);
			Button bnApplyNew = new Button() { Text = "Apply " + documentMv + " mV", Location = new Point(142, 68), Size = new Size(120, 23) };
			bnApplyNew.Click += (s, e) => Choose(Choices.ApplyNew);
			Button bnIgnore = new Button() { Text = "Leave Both", Location = new Point(272, 68), Size = new Size(120, 23) };
			bnIgnore.Click += (s, e) => Choose(Choices.Ignore);

			Controls.AddRange(new Control[] { label, bnUseCurrent, bnApplyNew, bnIgnore });
			AcceptButton = bnUseCurrent;
			CancelButton = bnIgnore;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Bias";
		}

		private void Choose(Choices c)
		{
			Response = c;
			Close();
		}
	}
}
