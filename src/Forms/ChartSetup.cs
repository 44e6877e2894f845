/*
 * Edits a TQSettings object inside a dialog. The constructor copies each setting into its control
 * and then calls FillComboOptions(true) to fill the axis-range dropdowns. CheckedChanged refills
 * those lists and enables or disables the range boxes whenever an auto-scale, logarithmic or
 * display checkbox changes. bnOK_Click parses every field, puts each min/max pair in order through
 * CheckAndFix, writes everything back and closes with OK. The static LastTab carries the chosen
 * tab from one instance to the next, and ChartSetup_Load selects it again.
 */
using System;
using System.Windows.Forms;
using lanleRa.Model;

namespace lanleRa.Forms {
	public partial class ChartSetup : Form {

		/// <summary>
		/// Offered values for the left-side, Bode magnitude and Nyquist range boxes, largest first.
		/// The trailing 0 is left out of every list when the left scale is logarithmic.
		/// </summary>
		int[] LeftChoices = new int[] {1000000000, 100000000, 10000000, 1000000, 100000, 10000, 1000, 100, 10, 1, 0};
		int[] RightChoices = new int[] {100000, 10000, 1000, 100, 10, 1, 0};
		/// <summary>
		/// Phase choices in degrees. The maximum list loses the final -180.
		/// </summary>
		int[] ThetaChoices = new int[] { 180, 135, 90, 45, 0, -45, -90, -135, -180 };
		/// <summary>
		/// Static so it outlives the dialog. It is written only on OK and read on Load.
		/// </summary>
		static string LastTab;

		/// <summary>
		/// The caller's settings object, changed in place only when OK passes validation.
		/// </summary>
		TQSettings Settings;

		public ChartSetup(TQSettings settings) {
			Settings = settings;

			InitializeComponent();
			Icon = Properties.Resources.app;

			// Overrides the designer's true, so the pages do not take the visual-style background.
			foreach (TabPage tp in tabControl1.TabPages)
				tp.UseVisualStyleBackColor = false;

			// Each radio button is set from one comparison. If PrimaryGOF matches none of the
			// five, none starts checked.
			rbMagnitudeGOF.Checked = Settings.PrimaryGOF == TQSettings.GOFType.Magnitude;
			rbNyquistGOF.Checked = Settings.PrimaryGOF == TQSettings.GOFType.Nyquist;
			rbPhaseGOF.Checked = Settings.PrimaryGOF == TQSettings.GOFType.Phase;
			rbPhaseMagGOF.Checked = Settings.PrimaryGOF == TQSettings.GOFType.GOF;
			rbSigEstGOF.Checked = Settings.PrimaryGOF == TQSettings.GOFType.Sigma;

			txtGOFThreshold.Text = Settings.GOFThreshold.ToString();
			txtMaxParameterError.Text = Settings.ParameterErrorLimitPercent.ToString();
			cbMainPointMarkers.Checked = Settings.HistoryPointMarkers;
			cbNyquistLogarithmic.Checked = Settings.NyquistLogarithmic;
			// The designer wires these auto and log boxes to CheckedChanged. A box that changes to
			// true here fires that handler, which is how the matching range boxes start disabled.
			cbNyquistAuto.Checked = Settings.NyquistAuto;
			cbAutoBodeLeft.Checked = Settings.BodeLeftAuto;
			cbAutoMainLeft.Checked = Settings.MainLeftAuto;
			cbAutoMainRight.Checked = Settings.MainRightAuto;
			cbLeftLog.Checked = Settings.LeftScaleLogarithmic;
			cbBodeGridLinesX.Checked = Settings.BodeGridLinesX;
			cbBodeGridLinesY1.Checked = Settings.BodeGridLinesY1;
			cbBodeGridLinesY2.Checked = Settings.BodeGridLinesY2;
			cbMainGridLinesX.Checked = Settings.MainGridLinesX;
			cbMainGridLinesY1.Checked = Settings.MainGridLinesY1;
			cbMainGridLinesY2.Checked = Settings.MainGridLinesY2;
			cbNyquistGridLines.Checked = Settings.NyquistGridLines;
			cbThetaAuto.Checked = Settings.BodeThetaAuto;
			cbBodeDataPointsFitLines.Checked = Settings.BodePointsAndLines;
			cbNyquistDataPointsFitLines.Checked = Settings.NyquistPointsAndLines;
			rbOmitBad.Checked = Settings.HistoryChartOmitBad;
			rbMarkBad.Checked = !Settings.HistoryChartOmitBad;

			// Runs after the log checkbox is set, so the list contents already follow the saved
			// log state.
			FillComboOptions(true);
		}

		/// <summary>
		/// With fromSettings true, the current settings are first written into the box texts. With
		/// false, only the item lists are rebuilt and the typed text is left alone.
		/// </summary>
		private void FillComboOptions(bool fromSettings) {
			if (fromSettings) {
				cbMainLeftMax.Text = SI.FormatSI(Settings.MainLeftMax);
				cbMainLeftMin.Text = SI.FormatSI(Settings.MainLeftMin);
				cbNyquistReMax.Text = SI.FormatSI(Settings.NyquistReMax);
				cbNyquistReMin.Text = SI.FormatSI(Settings.NyquistReMin);
				cbNyquistImMax.Text = SI.FormatSI(Settings.NyquistImMax);
				cbNyquistImMin.Text = SI.FormatSI(Settings.NyquistImMin);

				cbMainRightMax.Text = SI.FormatSI(Settings.MainRightMax);
				cbMainRightMin.Text = SI.FormatSI(Settings.MainRightMin);
				cbBodeLeftMax.Text = SI.FormatSI(Settings.BodeLeftMax);
				cbBodeLeftMin.Text = SI.FormatSI(Settings.BodeLeftMin);
				cbThetaMax.Text = Settings.BodeThetaMax.ToString();
				cbThetaMin.Text = Settings.BodeThetaMin.ToString();
			}

			cbNyquistReMax.Items.Clear();
			cbNyquistReMin.Items.Clear();
			cbNyquistImMax.Items.Clear();
			cbNyquistImMin.Items.Clear();

			cbMainLeftMax.Items.Clear();
			cbMainLeftMin.Items.Clear();
			cbBodeLeftMin.Items.Clear();
			cbBodeLeftMax.Items.Clear();
			cbMainRightMin.Items.Clear();
			cbMainRightMax.Items.Clear();
			cbThetaMax.Items.Clear();
			cbThetaMin.Items.Clear();

			foreach (int n in ThetaChoices) {
				cbThetaMax.Items.Add(n);
				cbThetaMin.Items.Add(n);
			}

			String AsSI;
			foreach (int n in LeftChoices) {
				// A logarithmic axis cannot show 0, so the zero choice is dropped when it is
				// checked.
				if (!cbLeftLog.Checked || (n > 0)) {
					AsSI = SI.FormatSI(n);
					cbMainLeftMax.Items.Add(AsSI);
					cbMainLeftMin.Items.Add(AsSI);
					cbBodeLeftMax.Items.Add(AsSI);
					cbBodeLeftMin.Items.Add(AsSI);
					cbNyquistReMax.Items.Add(AsSI);
					cbNyquistReMin.Items.Add(AsSI);
					cbNyquistImMax.Items.Add(AsSI);
					cbNyquistImMin.Items.Add(AsSI);
				}
			}

			// The right axis has no logarithmic option, so its list always keeps 0.
			foreach (int n in RightChoices) {
				AsSI = SI.FormatSI(n);
				cbMainRightMax.Items.Add(AsSI);
				cbMainRightMin.Items.Add(AsSI);
			}
			//remove the 0 entry on the right axis upper range
			cbMainRightMax.Items.RemoveAt(cbMainRightMax.Items.Count - 1);
			//now the left axes
			cbMainLeftMax.Items.RemoveAt(cbMainLeftMax.Items.Count - 1);
			// This removes the last entry from each max list. That is normally 0, but with log on
			// the 0 was never added, so the left and Bode max lists lose 1 instead.
			cbBodeLeftMax.Items.RemoveAt(cbBodeLeftMax.Items.Count-1);
			cbThetaMax.Items.RemoveAt(cbThetaMax.Items.Count-1);
			cbNyquistReMax.Items.RemoveAt(cbNyquistReMax.Items.Count-1);
			cbNyquistImMax.Items.RemoveAt(cbNyquistImMax.Items.Count - 1);

			//Adjust the size of the dropdown to fit
			foreach (TabPage tp in tabControl1.TabPages)
				foreach (Control cc in tp.Controls)
					if (cc is ComboBox) {
						ComboBox cb = cc as ComboBox;
						// This sizes the dropdown to one row more than its item count. For
						// example, 10 theta-max items gives 11 × ItemHeight, so no scrollbar
						// appears.
						cb.DropDownHeight = cb.ItemHeight * (cb.Items.Count + 1);
					}
		}

		/// <summary>
		/// Puts a min/max pair in order in place. Examples: log with -5 and 0 gives 1 and 1, which
		/// becomes 1 and 10. A pair of 0 and 0 becomes 0 and 1. A pair of -2 and -2 becomes -2 and
		/// -20, which is then swapped to -20 and -2.
		/// </summary>
		private void CheckAndFix(ref double min, ref double max, bool log) {
			// if log, get rid of invalid, small and negative numbers
			if (log) {
				if (min <= 0)
					min = 1;
				if (max <= 0)
					max = 1;
			}

			// if equal, make a small range, negative or positive
			if (min == max) {
				// The range is widened by scaling the max. With a negative max this makes max
				// smaller, so the swap below handles it.
				if (max != 0)
					max = max * 10;
				else
					max = 1;
			}

			// if they are backwards, reverse them
			if (min > max) {
				double temp = min;
				min = max;
				max = temp;
				return;
			}
		}

		/// <summary>
		/// Each "a" variable holds a maximum and each "b" a minimum. Parsing is finished before any
		/// setting is written, so a bad entry leaves the settings unchanged.
		/// </summary>
		private void bnOK_Click(object sender, EventArgs e) {
			double mla, mlb, mra, mrb;
			double bla, blb;
			double nra, nrb, nia, nib;
			double thetaa, thetab;
			double gof;
			double maxParameterError;

			// Get everything to validate first. Then do stuff!
			if (!SI.InterpretSI(cbMainLeftMax, out mla)
				|| !SI.InterpretSI(cbMainLeftMin, out mlb)
				|| !SI.InterpretSI(cbMainRightMax, out mra)
				|| !SI.InterpretSI(cbMainRightMin, out mrb)
				|| !SI.InterpretSI(cbBodeLeftMax, out bla)
				|| !SI.InterpretSI(cbBodeLeftMin, out blb)
				|| !SI.InterpretSI(cbNyquistReMax, out nra)
				|| !SI.InterpretSI(cbNyquistReMin, out nrb)
				|| !SI.InterpretSI(cbNyquistImMax, out nia)
				|| !SI.InterpretSI(cbNyquistImMin, out nib)
				|| !SI.InterpretSI(cbThetaMax, out thetaa)
				|| !SI.InterpretSI(cbThetaMin, out thetab)) {
				// The dialog stays open and nothing is saved.
				return;
			}

			// Parses in the current culture. On failure the focus moves to the box and the dialog
			// stays open.
			if (!double.TryParse(txtGOFThreshold.Text, out gof)) {
				txtGOFThreshold.Focus();
				return;
			}

			if (!double.TryParse(txtMaxParameterError.Text, out maxParameterError)) {
				txtMaxParameterError.Focus();
				return;
			}

			// These are written only after both text boxes have parsed, and nothing after this
			// point can return early.
			Settings.GOFThreshold = gof;
			Settings.ParameterErrorLimitPercent = maxParameterError;

			// The arguments go in as (min, max). Only the left, Bode and Nyquist pairs pass a log
			// flag.
			CheckAndFix(ref mrb, ref mra, false);
			CheckAndFix(ref mlb, ref mla, cbLeftLog.Checked);
			CheckAndFix(ref blb, ref bla, cbLeftLog.Checked);
			CheckAndFix(ref nrb, ref nra, cbNyquistLogarithmic.Checked);
			CheckAndFix(ref nib, ref nia, cbNyquistLogarithmic.Checked);
			CheckAndFix(ref thetab, ref thetaa, false);

			Settings.NyquistReMin = nrb;
			Settings.NyquistReMax = nra;
			Settings.NyquistImMin = nib;
			Settings.NyquistImMax = nia;
			Settings.BodeThetaMin = thetab;
			Settings.BodeThetaMax = thetaa;
			Settings.BodeLeftMin = blb;
			Settings.BodeLeftMax = bla;
			Settings.MainLeftMin = mlb;
			Settings.MainLeftMax = mla;
			Settings.MainRightMin = mrb;
			Settings.MainRightMax = mra;
			Settings.HistoryPointMarkers = cbMainPointMarkers.Checked;
			Settings.NyquistLogarithmic = cbNyquistLogarithmic.Checked;
			Settings.BodeLeftAuto = cbAutoBodeLeft.Checked;
			Settings.MainLeftAuto = cbAutoMainLeft.Checked;
			Settings.MainRightAuto = cbAutoMainRight.Checked;
			Settings.LeftScaleLogarithmic = cbLeftLog.Checked;
			Settings.BodeGridLinesX = cbBodeGridLinesX.Checked;
			Settings.BodeGridLinesY1 = cbBodeGridLinesY1.Checked;
			Settings.BodeGridLinesY2 = cbBodeGridLinesY2.Checked;
			Settings.MainGridLinesX = cbMainGridLinesX.Checked;
			Settings.MainGridLinesY1 = cbMainGridLinesY1.Checked;
			Settings.MainGridLinesY2 = cbMainGridLinesY2.Checked;
			Settings.NyquistGridLines = cbNyquistGridLines.Checked;
			Settings.BodeThetaAuto = cbThetaAuto.Checked;
			Settings.BodePointsAndLines = cbBodeDataPointsFitLines.Checked;
			Settings.NyquistPointsAndLines = cbNyquistDataPointsFitLines.Checked;
			Settings.NyquistAuto = cbNyquistAuto.Checked;

			// If no radio button is checked, the chain falls through to GOF.
			if (rbMagnitudeGOF.Checked)
				Settings.PrimaryGOF = TQSettings.GOFType.Magnitude;
			else if (rbNyquistGOF.Checked)
				Settings.PrimaryGOF = TQSettings.GOFType.Nyquist;
			else if (rbPhaseGOF.Checked)
				Settings.PrimaryGOF = TQSettings.GOFType.Phase;
			else if (rbPhaseMagGOF.Checked)
				Settings.PrimaryGOF = TQSettings.GOFType.GOF;
			else if (rbSigEstGOF.Checked)
				Settings.PrimaryGOF = TQSettings.GOFType.Sigma;
			else
				Settings.PrimaryGOF = TQSettings.GOFType.GOF;

			Settings.HistoryChartOmitBad = rbOmitBad.Checked;

			// The tab is remembered by control Name, so renaming a page breaks the match on the
			// next Load.
			LastTab = tabControl1.SelectedTab.Name;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The designer gives this button DialogResult.Cancel, so closing here reports Cancel and
		/// nothing is saved.
		/// </summary>
		private void bnClose_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// This refills the lists without reading settings, so the logarithmic filter takes effect
		/// immediately. Each range box is then enabled only while its auto-scale box is clear.
		/// </summary>
		private void CheckedChanged(object sender, EventArgs e) {
			FillComboOptions(false);
			cbBodeLeftMax.Enabled = !cbAutoBodeLeft.Checked;
			cbBodeLeftMin.Enabled = !cbAutoBodeLeft.Checked;
			cbMainLeftMax.Enabled = !cbAutoMainLeft.Checked;
			cbMainLeftMin.Enabled = !cbAutoMainLeft.Checked;
			cbMainRightMax.Enabled = !cbAutoMainRight.Checked;
			cbMainRightMin.Enabled = !cbAutoMainRight.Checked;
			cbThetaMax.Enabled = !cbThetaAuto.Checked;
			cbThetaMin.Enabled = !cbThetaAuto.Checked;
			cbNyquistReMax.Enabled = !cbNyquistAuto.Checked;
			cbNyquistReMin.Enabled = !cbNyquistAuto.Checked;
			cbNyquistImMax.Enabled = !cbNyquistAuto.Checked;
			cbNyquistImMin.Enabled = !cbNyquistAuto.Checked;
		}

		/// <summary>
		/// This does nothing on the first open, when no tab has been saved yet, or when no page has
		/// the saved name.
		/// </summary>
		private void ChartSetup_Load(object sender, EventArgs e) {
			if (String.IsNullOrEmpty(LastTab)) 
				return;
			foreach (TabPage tp in tabControl1.TabPages) 
				if (tp.Name == LastTab) {
					tabControl1.SelectedTab = tp;
					return;
				}
		}
	}
}
