/*
 * Edits the circuit fitted to each well and its fit options in a TQSettings: the circuit, shown as
 * a picture, resistance or conductance, the series resistance, the weighting, and the frequency
 * limits for analysis and for extending the fitted curve. The constructor fills the controls from
 * Settings and calls EnableControls once, so each text box starts in step with its check box. OK
 * parses all five numbers before writing anything and writes the settings only when every one
 * parses; Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using lanleRa.Model.Circuit;

namespace lanleRa.Forms
{
	/// <summary>
	/// The circuit fitted to each well, how it is fitted and over which frequencies
	/// </summary>
	internal class SelectModel : Form
	{
		private readonly TQSettings Settings;

		private ListBox lbCircuits;
		private PictureBox pbCircuit;
		private RadioButton rbResistance;
		private RadioButton rbConductance;
		private CheckBox cbRsFixed0;
		private TextBox txtRsInitial;
		private ComboBox cbWeighting;
		private CheckBox cbAnalyseMin;
		private TextBox txtAnalyseMin;
		private CheckBox cbAnalyseMax;
		private TextBox txtAnalyseMax;
		private CheckBox cbExtrapolateMin;
		private TextBox txtExtrapolateMin;
		private CheckBox cbExtrapolateMax;
		private TextBox txtExtrapolateMax;
		private Button bnOK;
		private Button bnCancel;

		public SelectModel(TQSettings settings)
		{
			Settings = settings;
			InitializeComponent();
			Icon = Properties.Resources.app;

			foreach (Circuits.Choice c in Circuits.Choices)
			{
				lbCircuits.Items.Add(c.DisplayName);
			}
			// FindIndex gives -1 when Settings.Model names no listed circuit, and Math.Max turns
			// that into the first circuit. This raises ShowPicture while the radio buttons are
			// unset; setting rbResistance below redraws the picture when ResOhms is true, and when
			// it is false the first picture already matches.
			lbCircuits.SelectedIndex = Math.Max(0, Array.FindIndex(Circuits.Choices, c => c.Name == Settings.Model));
			rbResistance.Checked = Settings.ResOhms;
			rbConductance.Checked = !Settings.ResOhms;
			cbRsFixed0.Checked = Settings.RsFixed0;
			txtRsInitial.Text = Settings.RsInitialValue.ToString();
			foreach (TQSettings.LMWeightingMethod w in Enum.GetValues(typeof(TQSettings.LMWeightingMethod)))
			{
				cbWeighting.Items.Add(w);
			}
			// The items are the enum values themselves, which is what lets bnOK_Click cast
			// SelectedItem back to LMWeightingMethod.
			cbWeighting.SelectedItem = Settings.Weighting;

			// The stored values are shown and kept while their flag is off.
			cbAnalyseMin.Checked = Settings.AnalyseMin;
			txtAnalyseMin.Text = Settings.AnalyseFMinValue.ToString();
			cbAnalyseMax.Checked = Settings.AnalyseMax;
			txtAnalyseMax.Text = Settings.AnalyseFMaxValue.ToString();
			cbExtrapolateMin.Checked = Settings.ExtrapolateMin;
			txtExtrapolateMin.Text = Settings.ExtraploateFMin.ToString();
			cbExtrapolateMax.Checked = Settings.ExtrapolateMax;
			txtExtrapolateMax.Text = Settings.ExtraploateFMax.ToString();
			// Called directly with null arguments, since it reads only the check boxes.
			EnableControls(null, null);
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(484, 412);

			Label lblCircuit = new Label() { Text = "Circuit:", AutoSize = true, Location = new Point(12, 12) };
			lbCircuits = new ListBox() { Location = new Point(12, 30), Size = new Size(200, 186) };
			lbCircuits.SelectedIndexChanged += ShowPicture;
			pbCircuit = new PictureBox() { Location = new Point(224, 30), Size = new Size(248, 124), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
			rbResistance = new RadioButton() { Text = "Resistance (Ω)", AutoSize = true, Location = new Point(224, 164) };
			rbResistance.CheckedChanged += ShowPicture;
			rbConductance = new RadioButton() { Text = "Conductance (S)", AutoSize = true, Location = new Point(224, 188) };

			GroupBox gbFit = new GroupBox() { Text = "Fit", Location = new Point(12, 224), Size = new Size(460, 76) };
			cbRsFixed0 = new CheckBox() { Text = "Series resistance fixed at 0", AutoSize = true, Location = new Point(10, 20) };
			cbRsFixed0.CheckedChanged += EnableControls;
			Label lblRsInitial = new Label() { Text = "or starts at", AutoSize = true, Location = new Point(230, 23) };
			txtRsInitial = new TextBox() { Location = new Point(310, 20), Size = new Size(90, 20) };
			Label lblOhms = new Label() { Text = "Ω", AutoSize = true, Location = new Point(406, 23) };
			Label lblWeighting = new Label() { Text = "Weighting", AutoSize = true, Location = new Point(10, 50) };
			cbWeighting = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 47), Size = new Size(120, 21) };
			gbFit.Controls.AddRange(new Control[] { cbRsFixed0, lblRsInitial, txtRsInitial, lblOhms, lblWeighting, cbWeighting });

			GroupBox gbAnalyse = new GroupBox() { Text = "Analysed frequencies", Location = new Point(12, 306), Size = new Size(226, 70) };
			cbAnalyseMin = AddLimit(gbAnalyse, 0, "From", out txtAnalyseMin);
			cbAnalyseMax = AddLimit(gbAnalyse, 1, "To", out txtAnalyseMax);

			GroupBox gbExtrapolate = new GroupBox() { Text = "Fitted curve extended", Location = new Point(246, 306), Size = new Size(226, 70) };
			cbExtrapolateMin = AddLimit(gbExtrapolate, 0, "Down to", out txtExtrapolateMin);
			cbExtrapolateMax = AddLimit(gbExtrapolate, 1, "Up to", out txtExtrapolateMax);

			bnOK = new Button() { Text = "OK", Location = new Point(316, 382), Size = new Size(75, 23) };
			bnOK.Click += bnOK_Click;
			bnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(397, 382), Size = new Size(75, 23) };

			Controls.AddRange(new Control[] { lblCircuit, lbCircuits, pbCircuit, rbResistance, rbConductance, gbFit, gbAnalyse, gbExtrapolate, bnOK, bnCancel });
			AcceptButton = bnOK;
			CancelButton = bnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Model";
		}

		/// <summary>
		/// A flag and its frequency on row n of the group
		/// </summary>
		private CheckBox AddLimit(GroupBox gb, int n, string name, out TextBox t)
		{
			// Rows are 24 px apart, row 0 at y 20 and row 1 at y 44; the text box sits 2 px higher
			// and the "Hz" label 1 px lower to line up with the check box text.
			int y = 20 + n * 24;
			CheckBox cb = new CheckBox() { Text = name, AutoSize = true, Location = new Point(10, y) };
			cb.CheckedChanged += EnableControls;
			t = new TextBox() { Location = new Point(90, y - 2), Size = new Size(100, 20) };
			gb.Controls.AddRange(new Control[] { cb, t, new Label() { Text = "Hz", AutoSize = true, Location = new Point(196, y + 1) } });
			return cb;
		}

		private void ShowPicture(object sender, EventArgs e)
		{
			// SelectedIndex is -1 while nothing is selected, and Choices cannot be indexed with
			// it.
			if (lbCircuits.SelectedIndex < 0)
			{
				return;
			}
			pbCircuit.Image = Circuits.ImageFor(Circuits.Choices[lbCircuits.SelectedIndex].Name, rbResistance.Checked);
		}

		private void EnableControls(object sender, EventArgs e)
		{
			// A disabled box keeps its text, and bnOK_Click still parses and stores it, so a limit
			// that is switched off must still hold a number for OK to succeed.
			txtRsInitial.Enabled = !cbRsFixed0.Checked;
			txtAnalyseMin.Enabled = cbAnalyseMin.Checked;
			txtAnalyseMax.Enabled = cbAnalyseMax.Checked;
			txtExtrapolateMin.Enabled = cbExtrapolateMin.Checked;
			txtExtrapolateMax.Enabled = cbExtrapolateMax.Checked;
		}

		private void bnOK_Click(object sender, EventArgs e)
		{
			double rs, aMin, aMax, eMin, eMax;

			// Everything is read first, so a box that is no number changes nothing.
			if (!Helper.ReadDouble(txtRsInitial, out rs) || !Helper.ReadDouble(txtAnalyseMin, out aMin) || !Helper.ReadDouble(txtAnalyseMax, out aMax)
				|| !Helper.ReadDouble(txtExtrapolateMin, out eMin) || !Helper.ReadDouble(txtExtrapolateMax, out eMax))
			{
				// The dialog stays open.
				return;
			}

			Settings.Model = Circuits.Choices[lbCircuits.SelectedIndex].Name;
			Settings.ResOhms = rbResistance.Checked;
			Settings.RsFixed0 = cbRsFixed0.Checked;
			Settings.RsInitialValue = rs;
			Settings.Weighting = (TQSettings.LMWeightingMethod)cbWeighting.SelectedItem;
			Settings.AnalyseMin = cbAnalyseMin.Checked;
			Settings.AnalyseFMinValue = aMin;
			Settings.AnalyseMax = cbAnalyseMax.Checked;
			Settings.AnalyseFMaxValue = aMax;
			Settings.ExtrapolateMin = cbExtrapolateMin.Checked;
			Settings.ExtraploateFMin = eMin;
			Settings.ExtrapolateMax = cbExtrapolateMax.Checked;
			Settings.ExtraploateFMax = eMax;

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
