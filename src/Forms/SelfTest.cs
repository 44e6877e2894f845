/*
 * Runs the instrument's self-test with a chosen test resistor and quick or full mode, and fills a
 * read-only grid from the device's events as readings arrive. The constructor subscribes to the
 * device's reading, progress and finished events, and the closing handler removes the same three
 * before asking the device for its version and serial. Start clears the grid, disables Start and
 * Export, and records a heading; the finished event turns the buttons back on. Export copies the
 * header texts and cell strings into arrays and passes them to the Excel or text writer chosen in
 * the save dialog.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// Runs the instrument's self-test against a test resistor and lists its readings
	/// </summary>
	internal class SelfTest : Form
	{
		private Device Dev;
		/// <summary>
		/// Heading passed to the export writers; each Start sets it, so it describes the test whose
		/// readings are in the grid.
		/// </summary>
		private string TestInfo;

		private NumericUpDown nudResistor;
		private RadioButton rbQuick;
		private RadioButton rbFull;
		private Button bnStart;
		private ProgressBar progressBar1;
		private Label lblStatus;
		private DataGridView dataGridView1;
		private Button bnExport;
		private Button bnClose;
		private SaveFileDialog exportSaveAs;

		public SelfTest(Device dev)
		{
			Dev = dev;
			InitializeComponent();
			Icon = Properties.Resources.app;

			// The answers arrive through the device's events as Form1's timer processes the port.
			Dev.SelftestDataLine += new Device.SelftestLineDel(SelftestLine);
			Dev.SelftestFinished += new Device.SelftestFinishedDel(SelftestFinished);
			Dev.ScanProgress += new Device.ScanProgressDel(ScanProgress);
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(484, 361);
			Label label1 = new Label() { Text = "&Test resistor:", AutoSize = true, Location = new Point(12, 15) };
			nudResistor = new NumericUpDown() { Minimum = 1, Maximum = 10000, Value = 10, Location = new Point(96, 12), Size = new Size(60, 20) };
			Label label2 = new Label() { Text = "kΩ", AutoSize = true, Location = new Point(160, 15) };
			rbQuick = new RadioButton() { Text = "&Quick", Checked = true, Location = new Point(200, 12), Size = new Size(64, 22) };
			rbFull = new RadioButton() { Text = "&Full", Location = new Point(270, 12), Size = new Size(64, 22) };
			bnStart = new Button() { Text = "&Start", Location = new Point(397, 10), Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			bnStart.Click += bnStart_Click;
			progressBar1 = new ProgressBar() { Location = new Point(12, 42), Size = new Size(460, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			dataGridView1 = new DataGridView()
			{
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				ReadOnly = true,
				RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
				Location = new Point(12, 70),
				Size = new Size(460, 245),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
			};
			dataGridView1.Columns.Add("Channel", "Channel");
			dataGridView1.Columns.Add("Gain", "Gain");
			dataGridView1.Columns.Add("Frequency", "Frequency (Hz)");
			dataGridView1.Columns.Add("Phase", "Phase (°)");
			dataGridView1.Columns.Add("Magnitude", "Magnitude (Ω)");
			lblStatus = new Label() { AutoSize = true, Location = new Point(12, 331), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			bnExport = new Button() { Text = "&Export...", Enabled = false, Location = new Point(316, 326), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			bnExport.Click += bnExport_Click;
			bnClose = new Button() { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(397, 326), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			exportSaveAs = new SaveFileDialog() { Filter = "Excel (*.xls)|*.xls|Tab Separated Values (*.tsv)|*.tsv|Comma Separated Values (*.csv)|*.csv", Title = "Export Self-Test" };

			Controls.AddRange(new Control[] { label1, nudResistor, label2, rbQuick, rbFull, bnStart, progressBar1, dataGridView1, lblStatus, bnExport, bnClose });
			CancelButton = bnClose;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Self-Test - lanleRa";
			FormClosing += SelfTest_FormClosing;
		}

		private void bnStart_Click(object sender, EventArgs e)
		{
			dataGridView1.Rows.Clear();
			progressBar1.Value = 0;
			lblStatus.Text = "Testing...";
			bnStart.Enabled = false;
			bnExport.Enabled = false;
			TestInfo = "Self-test, " + nudResistor.Value + " kΩ test resistor, " + (rbQuick.Checked ? "quick" : "full") + ", " + DateTime.Now;
			Dev.StartSelftest((int)nudResistor.Value, rbQuick.Checked);
		}

		private void SelftestLine(int ch, int gain, double f, double phase, double mag)
		{
			// Numbers are written in the invariant culture, so the decimal separator is a dot in
			// any locale; the cells hold strings, which the export reads back with a plain cast.
			dataGridView1.Rows.Add(ch.ToString(), gain.ToString(), f.ToString(CultureInfo.InvariantCulture),
				phase.ToString(CultureInfo.InvariantCulture), mag.ToString(CultureInfo.InvariantCulture));
		}

		private void SelftestFinished()
		{
			lblStatus.Text = "Finished, " + dataGridView1.Rows.Count + " readings";
			bnStart.Enabled = true;
			// Export stays disabled when the test gave no readings.
			bnExport.Enabled = dataGridView1.Rows.Count > 0;
		}

		private void ScanProgress(int percent)
		{
			// The bar keeps its default range of 0 to 100, so a percent outside it makes this
			// setter throw.
			progressBar1.Value = percent;
		}

		private void bnExport_Click(object sender, EventArgs e)
		{
			// Clearing the name stops the dialog from offering the previous export's file.
			exportSaveAs.FileName = "";
			if (exportSaveAs.ShowDialog() != DialogResult.OK)
				return;

			string[] headers = new string[dataGridView1.Columns.Count];
			for (int c = 0; c < headers.Length; c++)
			{
				headers[c] = dataGridView1.Columns[c].HeaderText;
			}
			string[][] rows = new string[dataGridView1.Rows.Count][];
			for (int r = 0; r < rows.Length; r++)
			{
				rows[r] = new string[headers.Length];
				for (int c = 0; c < headers.Length; c++)
				{
					// The cast holds because SelftestLine adds only strings to the grid.
					rows[r][c] = (string)dataGridView1.Rows[r].Cells[c].Value;
				}
			}
			// FilterIndex counts from 1 in the order of the filter string: 1 is Excel, 2 is
			// tab-separated and 3 is comma-separated.
			if (exportSaveAs.FilterIndex == 1)
				Export.TableToExcel(exportSaveAs.FileName, TestInfo, headers, rows);
			else
				Export.TableToText(exportSaveAs.FileName, TestInfo, headers, rows, exportSaveAs.FilterIndex == 2 ? "\t" : ",");
		}

		private void SelfTest_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A new delegate with the same target and method removes the one added in the
			// constructor; without this the device would keep calling into the closed form.
			Dev.SelftestDataLine -= new Device.SelftestLineDel(SelftestLine);
			Dev.SelftestFinished -= new Device.SelftestFinishedDel(SelftestFinished);
			Dev.ScanProgress -= new Device.ScanProgressDel(ScanProgress);
			// Form1 disconnects the instrument before showing this window, so it is connected
			// again here, as after a firmware update.
			Dev.GetVersionAndSerial();
		}
	}
}
