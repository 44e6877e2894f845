/*
 * Lets the user choose, for each measurement, which of the graph, table and DVM show it, which of
 * the eight wells are displayed, and how the table and graph are laid out. The constructor loads
 * every box from Doc.Settings after InitializeComponent has built one check box per measurement
 * and GTD value. OK writes all of them back, marks the document dirty and calls Doc.ParamsChanged.
 * Cancel closes through its DialogResult and writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// Which measurements the graph, the table and the DVM show, which wells are displayed and how
	/// the table and graph are laid out
	/// </summary>
	internal class ParameterSelector : Form
	{
		private readonly Doc Doc;

		/// <summary>
		/// One row per measurement of Doc.AllMeasurements, one column per TQSettings.GTD
		/// </summary>
		private CheckBox[,] cbShow;
		private CheckBox[] cbWells;
		private RadioButton rbByParameter;
		private RadioButton rbByWell;
		private CheckBox cbGraphPerChannel;
		private Button bnOK;
		private Button bnCancel;

		public ParameterSelector(Doc doc)
		{
			Doc = doc;
			InitializeComponent();
			Icon = Properties.Resources.app;

			for (int i = 0; i < Doc.AllMeasurements.Count; i++)
			{
				foreach (TQSettings.GTD where in Enum.GetValues(typeof(TQSettings.GTD)))
				{
					// The GTD value cast to int picks the column, which lines up with the
					// Enum.GetNames order used to build the columns only while the enum's values
					// run 0, 1, 2 in declaration order.
					cbShow[i, (int)where].Checked = Doc.Settings.ShowMeasurement(Doc.AllMeasurements[i], where);
				}
			}
			for (int w = 0; w < cbWells.Length; w++)
			{
				cbWells[w].Checked = Doc.Settings.DisplayWells[w];
			}
			rbByParameter.Checked = Doc.Settings.TableGroupByParameter;
			rbByWell.Checked = !Doc.Settings.TableGroupByParameter;
			cbGraphPerChannel.Checked = Doc.Settings.GraphPerChannel;
		}

		private void InitializeComponent()
		{
			int rows = Doc.AllMeasurements.Count;
			string[] where = Enum.GetNames(typeof(TQSettings.GTD));

			GroupBox gbShow = new GroupBox() { Text = "Show", Location = new Point(12, 12), Size = new Size(380, 48 + rows * 22) };
			for (int c = 0; c < where.Length; c++)
			{
				gbShow.Controls.Add(new Label() { Text = where[c], AutoSize = true, Location = new Point(220 + c * 54, 18) });
			}
			cbShow = new CheckBox[rows, where.Length];
			for (int i = 0; i < rows; i++)
			{
				int y = 40 + i * 22;
				gbShow.Controls.Add(new Label() { Text = Doc.AllMeasurements[i].Name, AutoSize = true, Location = new Point(10, y + 2) });
				for (int c = 0; c < where.Length; c++)
				{
					cbShow[i, c] = new CheckBox() { Location = new Point(226 + c * 54, y), Size = new Size(18, 18) };
					gbShow.Controls.Add(cbShow[i, c]);
				}
			}

			int top = gbShow.Bottom + 6;
			GroupBox gbWells = new GroupBox() { Text = "Wells", Location = new Point(12, top), Size = new Size(380, 70) };
			cbWells = new CheckBox[8];
			for (int w = 0; w < cbWells.Length; w++)
			{
				cbWells[w] = new CheckBox() { Text = Doc.WellName(w, Doc.NameStyle.Long), AutoSize = true, Location = new Point(10 + (w % 4) * 90, 20 + (w / 4) * 24) };
				gbWells.Controls.Add(cbWells[w]);
			}

			top = gbWells.Bottom + 6;
			GroupBox gbLayout = new GroupBox() { Text = "Layout", Location = new Point(12, top), Size = new Size(380, 94) };
			rbByParameter = new RadioButton() { Text = "Table columns grouped by parameter", AutoSize = true, Location = new Point(10, 20) };
			rbByWell = new RadioButton() { Text = "Table columns grouped by well", AutoSize = true, Location = new Point(10, 44) };
			cbGraphPerChannel = new CheckBox() { Text = "A graph for each well", AutoSize = true, Location = new Point(10, 68) };
			gbLayout.Controls.AddRange(new Control[] { rbByParameter, rbByWell, cbGraphPerChannel });

			top = gbLayout.Bottom + 8;
			bnOK = new Button() { Text = "OK", Location = new Point(236, top), Size = new Size(75, 23) };
			bnOK.Click += bnOK_Click;
			bnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(317, top), Size = new Size(75, 23) };

			ClientSize = new Size(404, top + 35);
			Controls.AddRange(new Control[] { gbShow, gbWells, gbLayout, bnOK, bnCancel });
			AcceptButton = bnOK;
			CancelButton = bnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Parameters";
		}

		private void bnOK_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < Doc.AllMeasurements.Count; i++)
			{
				foreach (TQSettings.GTD where in Enum.GetValues(typeof(TQSettings.GTD)))
				{
					Doc.Settings.SetShowMeasurement(Doc.AllMeasurements[i], where, cbShow[i, (int)where].Checked);
				}
			}
			for (int w = 0; w < cbWells.Length; w++)
			{
				Doc.Settings.DisplayWells[w] = cbWells[w].Checked;
			}
			Doc.Settings.TableGroupByParameter = rbByParameter.Checked;
			Doc.Settings.GraphPerChannel = cbGraphPerChannel.Checked;

			// Set on every OK, even when nothing was changed, because the boxes are not compared
			// with the stored settings.
			Doc.SetDirty(true);
			Doc.ParamsChanged();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
