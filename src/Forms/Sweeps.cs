/*
 * Lists the sweeps held in Doc.Data.Sweeps and shows the one chosen: picking a row fills the
 * readings grid, the model parameter grid and the Bode/Nyquist chart for the well picked in
 * wellSelector. Doc events for added, removed, partially measured and fitted sweeps refresh the
 * list and the view, and ShowSweep decides whether an update may replace what is shown. The
 * SettingUp flag is raised around every change the code makes itself to menu checks or grid
 * selection, so the handlers those changes fire do nothing. Menu check changes are written to
 * Doc.Settings and mark the document dirty, and the Doc events are unhooked when the form closes.
 */
#region Using ...

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using lanleRa.Charts;
using lanleRa.Interfaces;
using lanleRa.Model;
using lanleRa.Properties;

#endregion

namespace lanleRa.Forms
{
    internal partial class Sweeps : Form, IRunStop, IWindowSelection, ISetupMenu
    {
        /// <summary>
        /// True while the code itself changes menu checks or the sweep grid's selection; the check
        /// and selection handlers return early while it is set.
        /// </summary>
        private          bool               SettingUp;
        private readonly DataTable          SweepsTab  = new DataTable("Sweeps");
        private readonly DataTable          ReadingsTab = new DataTable("Readings");
        private readonly DataTable          ModelTab   = new DataTable("Model");
        /// <summary>
        /// Runs parallel to ModelTab's rows: entry i is Doc.Settings.ParameterOK for the parameter
        /// in row i, and dgvModel_CellFormatting reads it to mark failing rows.
        /// </summary>
        private          List<bool>         ModelRowOK;
        /// <summary>
        /// Made from the first failing cell's font on first use, then reused for every failing
        /// cell.
        /// </summary>
        private          Font               ItalicFont;

        public Sweep CurrentSweep { get; set; }
        private          Doc                Doc;
        /// <summary>
        /// The sweep the user last picked, or the one picked for them when a sweep is added or the
        /// shown one is removed.
        /// </summary>
        private          Sweep              LastClickedSweep;
        /// <summary>
        /// Set by ShowSweep to whether the sweep being shown is LastClickedSweep; SweepAdded reads
        /// it to decide whether a new sweep takes over the view.
        /// </summary>
        private          bool               ClickedOnCurrent;
        private BodeNyquist BN;
        private Chart TheChart;

        /// <summary>
        /// Builds the chart in code and docks it in the right-hand panel of splitContainer1; the
        /// two Sweeps menu items are hidden because they would open this same window.
        /// </summary>
        private void SetupChartControl()
        {
            TheChart = new Chart();
            TheChart.Dock = DockStyle.Fill;
            TheChart.Location = new Point(0, 0);
            TheChart.Margin = new Padding(3, 2, 3, 2);
            TheChart.Name = "chart1";
            TheChart.Size = new Size(5, 5);
            TheChart.TabIndex = 0;
            TheChart.Text = "chart1";
            splitContainer1.Panel2.Controls.Add(TheChart);
            sweepsToolStripMenuItem3.Visible = false;
            sweepsToolStripMenuItem.Visible = false;
        }

        public Sweeps(Doc doc)
        {
            Doc = doc;
            // InitializeComponent must run first, as SetupChartControl and the event hookup use
            // controls it creates.
            InitializeComponent();
            SetupChartControl();
            wellSelector.WellChanged += WellChanged;

            Icon = Resources.app;

            ClickedOnCurrent = false;
            LastClickedSweep = null;
            // The saved settings are copied to the menu checks with SettingUp raised, so
            // Plots_CheckedChanged does not write them back and mark the document dirty.
            SettingUp = true;
            bodeToolStripMenuItem.Checked = Doc.Settings.SweepsBode;
            nyquistToolStripMenuItem.Checked = Doc.Settings.SweepsNyquist;
            fitOverlayToolStripMenuItem.Checked = Doc.Settings.SweepsFitOverlay;
            diagnosticInformationToolStripMenuItem.Checked = Doc.Settings.SweepDiagnosticInfo;
            SettingUp = false;
            Doc.SweepPartialResults += SweepPartialResults;
            Doc.SweepAdded += SweepAdded;
            Doc.SweepRemoved += SweepRemoved;
            Doc.NewResultsTab += NewResultsTab;
            Doc.SweepFitDone += SweepFitDone;

            // The tables need their columns before ShowSweep fills rows, and BN must exist before
            // HideShowChartAreas and ShowSweep use it.
            SetupDGVs();
            // -1: the chart is no one well's, so its titles carry no well number; true: it is the
            // first chart, which clears the chart's areas.
            BN = new BodeNyquist(TheChart, -1, true); 
            HideShowChartAreas();
            CurrentSweep = null;
            FillSweepsTable();
            // With CurrentSweep null the update guard in ShowSweep lets this through, and the null
            // well leaves every table empty.
            ShowSweep(null, true);
        }

        /// <summary>
        /// Rebuilds the chart, reapplies which plots are visible and redraws the sweep already
        /// shown.
        /// </summary>
        public void SetupChart()
        {
            BN.SetupChart(true);
            HideShowChartAreas();
            ShowSweep(CurrentSweep, false);
        }

        private void SetupReadingsTable()
        {
            // Unbound first: the grid does not pick up the table's new columns on its own (Mono).
            dgvReadings.DataSource = null;
            ReadingsTab.Columns.Clear();
            ReadingsTab.Columns.Add("Freq Hz", typeof(string));
            ReadingsTab.Columns.Add("Phase °", typeof(string));
            ReadingsTab.Columns.Add("Magnitude Ω", typeof(string));
            // The six extra columns must line up with the six extra values FillReadingsTable adds;
            // both read the same setting.
            if (Doc.Settings.SweepDiagnosticInfo)
            {
                ReadingsTab.Columns.Add("RxSig %", typeof(string));
                ReadingsTab.Columns.Add("RxOff %", typeof(string));
                ReadingsTab.Columns.Add("App mV", typeof(string));
                ReadingsTab.Columns.Add("SNR dB", typeof(string));
                ReadingsTab.Columns.Add("Gain", typeof(string));
                ReadingsTab.Columns.Add("Sig", typeof(string));
            }

            dgvReadings.DataSource = ReadingsTab;
            foreach (DataGridViewColumn dgc in dgvReadings.Columns) {
                dgc.ReadOnly = true;
                // With the wider diagnostic layout each column sizes to its contents; otherwise
                // the three columns share the grid's width.
                dgc.AutoSizeMode = Doc.Settings.SweepDiagnosticInfo? DataGridViewAutoSizeColumnMode.AllCells: DataGridViewAutoSizeColumnMode.Fill;
                dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void SetupDGVs()
        {
            SetupReadingsTable();

            SweepsTab.Columns.Clear();
            // One row per sweep, holding whole seconds since the first sweep was taken.
            SweepsTab.Columns.Add("Time", typeof(int));

            dgvSweeps.DataSource = SweepsTab;
            dgvSweeps.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            foreach (DataGridViewColumn dgc in dgvSweeps.Columns) {
                dgc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgc.ReadOnly = true;
                dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            ModelTab.Columns.Clear();
            ModelTab.Columns.Add("Param", typeof(string));
            ModelTab.Columns.Add("Guess", typeof(string));
            ModelTab.Columns.Add("Fit", typeof(string));
            ModelTab.Columns.Add("Error %", typeof(string));

            dgvModel.DataSource = ModelTab;
            foreach (DataGridViewColumn dgc in dgvModel.Columns)
            {
                dgc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgc.ReadOnly = true;
                dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void SweepPartialResults(Sweep sweep)
        {
            ShowSweep(sweep, true);
        }

        private void SweepFitDone(Sweep sweep)
        {
            ShowSweep(sweep, true);
        }

        private void SweepAdded(Sweep sweep)
        {
            // FillSweepsTable keeps whatever row was selected before the refresh.
            FillSweepsTable();

            // Select the new sweep if the displayed one was the one last clicked on or if no sweep was being displayed
            if (ClickedOnCurrent || CurrentSweep == null)
            {
                SelectSweep(sweep);
                LastClickedSweep = sweep;
                ShowSweep(sweep, false);
            }
            else
                ClickedOnCurrent = false;
        }

        private void SweepRemoved(Sweep sweep)
        {
            FillSweepsTable();

            // Only removal of the shown sweep changes the view; otherwise the refreshed list is
            // enough.
            if (CurrentSweep != sweep)
                return;

            // Falls back to the newest remaining sweep, or an empty view when none remain.
            int i = Doc.Data.Sweeps.Count - 1;
            if (i >= 0) {
                Sweep s = Doc.Data.Sweeps[i];
                LastClickedSweep = s;
                ShowSweep(s, false);
                SelectSweep(s);
            }
            else
                ShowSweep(null, false);
        }

        /// <summary>
        /// The readings of the well picked in wellSelector, indexing Wells by its SelectedIndex;
        /// null when no sweep is shown.
        /// </summary>
        private Sweep.Well CurrentWell
        {
            get { 
                return CurrentSweep == null? null: CurrentSweep.Wells[wellSelector.SelectedIndex];
            }
        }

        /// <summary>
        /// Always displays the sweep, as updating is false, then selects its row; SelectSweep
        /// raises SettingUp so the selection change does not call ShowSweep again.
        /// </summary>
        public void ShowSweep(Sweep sweep)
        {
            ShowSweep(sweep, false);
            SelectSweep(sweep);
        }

        private void ShowSweep(Sweep sweep, bool updating)
        {
            // ClickedOnCurrent is recomputed even when the call then returns early.
            ClickedOnCurrent = sweep == LastClickedSweep;
            // Skips updates for any sweep other than the one shown, unless it is the sweep last
            // clicked. Example: sweep 2 is shown and was clicked, and sweep 5 gets partial
            // results; ClickedOnCurrent is false, CurrentSweep is 2 and non-null, so nothing is
            // redrawn.
            if (updating && !ClickedOnCurrent && CurrentSweep != sweep && CurrentSweep != null)
                return;

            CurrentSweep = sweep;
            FillReadingsTable(CurrentWell);
            FillModelTable(CurrentWell);
            BN.FillChart(CurrentSweep, CurrentWell);
        }

        private void FillSweepsTable()
        {
            // Clearing the rows drops the selection, so the selected sweep is read first and
            // selected again afterwards.
            Sweep currentsweep = SelectedSweep();
            SettingUp = true;
            SweepsTab.Rows.Clear();
            // Times are counted from the first sweep: one taken 150.7 seconds after it shows as
            // 150, since the cast drops the fraction.
            DateTime start = Doc.Data.Sweeps.Count > 0 ? Doc.Data.Sweeps[0].When : DateTime.Now;
            foreach (Sweep sweep in Doc.Data.Sweeps) {
                SweepsTab.Rows.Add((int)sweep.When.Subtract(start).TotalSeconds);
            }
            SelectSweep(currentsweep);
            SettingUp = false;
        }

        private void NewResultsTab()
        {
        }

        private void FillModelTable(Sweep.Well well)
        {
            ModelTab.Rows.Clear();
            // Reset before the early return so flags from a previous well cannot colour rows.
            ModelRowOK = new List<bool>();
            if (well == null || well.M == null)
                return;

            foreach (Parameter pm in well.M.Parameters.List)
            {
                string units = string.IsNullOrEmpty(pm.TableUnits) ? "" : (" (" + pm.TableUnits + ")");
                // Well numbers in the label start at 1: with the first well picked, a parameter
                // named R with TableUnits Ω shows as R1 (Ω).
                int index = wellSelector.SelectedIndex + 1;
                ModelTab.Rows.Add(pm.Name + index.ToString() + units, pm.TableGuess, pm.FormatValueForTable(), pm.ErrorPct.ToString("F2"));
                ModelRowOK.Add(Doc.Settings.ParameterOK(pm));
            }
        }

        private void FillReadingsTable(Sweep.Well well)
        {
            ReadingsTab.Rows.Clear();
            if (well != null) {
                foreach (TPDataPoint pt in well.Readings)
                {
                    // Every value is stored as text; the list's length must match the columns
                    // SetupReadingsTable made for the current setting.
                    var R = new List<string>
                    {
                        Helper.FrequencyRounder(pt.F),
                        pt.Measured.PhaseDeg.ToString("F2"),
                        Helper.SigFig(pt.Measured.Z, 5),
                    };
                    if (Doc.Settings.SweepDiagnosticInfo)
                    {
                        R.Add(pt.SigLevelPct.ToString("F2"));
                        R.Add(pt.DCOffsetPct.ToString("F2"));
                        R.Add(pt.AppliedmV.ToString("F1"));
                        R.Add(pt.SNRdb.ToString("F1"));
                        R.Add("x" + pt.Gain);
                        // Maps -1 to R-, 1 to R+ and 0 to OK; any other value shows as ?.
                        switch (pt.SigLevelOK)
                        {
                            case -1:
                                R.Add("R-");
                                break;
                            case 1:
                                R.Add("R+");
                                break;
                            case 0:
                                R.Add("OK");
                                break;
                            default:
                                R.Add("?");
                                break;
                        }
                    }
                    ReadingsTab.Rows.Add(R.ToArray());
                }
            }
        }

        private void diagnosticInformationToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            if (SettingUp)
                return;

            Doc.Settings.SweepDiagnosticInfo = diagnosticInformationToolStripMenuItem.Checked;
            Doc.SetDirty(true);

            // The columns are rebuilt before the rows are refilled, as the row length depends on
            // the new setting.
            SetupReadingsTable();
            FillReadingsTable(CurrentWell);
        }

        /// <summary>
        /// Shared by the Bode, Nyquist and Show Fit items, and keeps at least one of Bode and
        /// Nyquist checked.
        /// </summary>
        private void Plots_CheckedChanged(object sender, EventArgs e)
        {
            if (SettingUp)
                return;

            bool fitonly = fitOverlayToolStripMenuItem.Checked;
            bool bode = bodeToolStripMenuItem.Checked;
            bool nyquist = nyquistToolStripMenuItem.Checked;
            // Doc.Settings still holds the values from before this change. Example: only Bode
            // shown, user unchecks Bode; SweepsBode is still true, so Nyquist is checked instead.
            if (!(bode || nyquist))
            {
                // restore what it was
                if (Doc.Settings.SweepsBode)
                    nyquist = true;
                else
                    bode = true;

                // Raised so these check changes do not fire this handler again.
                SettingUp = true;
                bodeToolStripMenuItem.Checked = bode;
                nyquistToolStripMenuItem.Checked = nyquist;
                SettingUp = false;
            }

            Doc.Settings.SweepsBode = bode;
            Doc.Settings.SweepsNyquist = nyquist;
            Doc.Settings.SweepsFitOverlay = fitonly;
            Doc.SetDirty(true);
            HideShowChartAreas();
          
            // Redo chart
            BN.FillChart(CurrentSweep, CurrentWell);
        }

        /// <summary>
        /// Reads the menu checks rather than Doc.Settings, so the constructor can call it once the
        /// settings are copied to the checks.
        /// </summary>
        private void HideShowChartAreas()
        {
            bool fitonly = fitOverlayToolStripMenuItem.Checked;
            bool bode = bodeToolStripMenuItem.Checked;
            bool nyquist = nyquistToolStripMenuItem.Checked;
            BN.ShowPlots(bode, nyquist, fitonly);
        }

        public void HighlightRow(object blah)
        {
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Sweeps_Load(object sender, EventArgs e)
        {
            // Clears the first row the grids select on their own when shown.
            dgvReadings.ClearSelection();
            dgvModel.ClearSelection();
            dgvSweeps.ClearSelection();
        }

        /// <summary>
        /// Row index equals list index because FillSweepsTable adds one row per sweep in list
        /// order; an index past the list's end gives null.
        /// </summary>
        private Sweep SelectedSweep()
        {
            if (dgvSweeps.SelectedRows.Count == 0)
                return null;

            int index = dgvSweeps.SelectedRows[0].Index;
            return (index >= Doc.Data.Sweeps.Count) ? null : Doc.Data.Sweeps[index];
        }

        private void SelectSweep(Sweep sweep)
        {
            // A null or unknown sweep gives -1, which leaves no row selected.
            int index = Doc.Data.Sweeps.IndexOf(sweep);
            SettingUp = true;
            dgvSweeps.ClearSelection();
            if (index != -1)
            {
                dgvSweeps.Rows[index].Selected = true;
                dgvSweeps.FirstDisplayedScrollingRowIndex = index;
            }
            SettingUp = false;
        }

        private void dgvSweeps_SelectionChanged(object sender, EventArgs e)
        {
            Sweep sw = SelectedSweep();
            // Updated before the SettingUp test, so the Modeller item also follows selections made
            // by the code.
            modellerToolStripMenuItem.Enabled = sw != null;
            if (SettingUp)
                return;

            LastClickedSweep = sw;
            // A user click is always shown, as updating is false.
            ShowSweep(sw, false);
        }

        private void WellChanged()
        {
            ShowSweep(CurrentSweep, false);
        }

        private void Sweeps_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unhooked so Doc no longer calls into the closed form.
            Doc.SweepPartialResults -= SweepPartialResults;
            Doc.SweepFitDone -= SweepFitDone;
            Doc.SweepAdded -= SweepAdded;
            Doc.NewResultsTab -= NewResultsTab;
            Doc.SweepRemoved -= SweepRemoved;
        }

        private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveImage.FileName = "";
            if (saveImage.ShowDialog() != DialogResult.OK)
                return;

            // FilterIndex counts from 1, so 1 is the PNG entry and any other value the EMF entry.
            Helper.SaveGraph(TheChart, saveImage.FileName, saveImage.FilterIndex == 1);
        }

        /// <summary>
        /// These getters hand the form's menu items to code that works with it through its
        /// interfaces; they add no behaviour.
        /// </summary>
        public ToolStripMenuItem RSButton
        {
            get { return runStopToolStripMenuItem; }
        }

        public ToolStripMenuItem TS_DVM
        {
            get { return DVMtoolStripMenuItem3; }
        }

        public ToolStripMenuItem TS_Bode
        {
            get { return tsBode; }
        }

        public ToolStripMenuItem TS_Nyquist
        {
            get { return tsNyq; }
        }

        public ToolStripMenuItem TS_Notes
        {
            get { return notesToolStripMenuItem2; }
        }

        public ToolStripMenuItem TS_Sweeps
        {
            get { return sweepsToolStripMenuItem3; }
        }

        public ToolStripMenuItem TS_Main
        {
            get { return mainWindowToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_DVM
        {
            get { return dVMToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Bode
        {
            get { return bodeWindowToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Nyquist
        {
            get { return nyquistWindowToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Notes
        {
            get { return notesToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Sweeps
        {
            get { return sweepsToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Main
        {
            get { return mainToolStripMenuItem; }
        }

        public ToolStripMenuItem Window_Modeller
        {
            get { return modellerToolStripMenuItem; }
        }

        public ToolStripMenuItem Setup_Hardware
        {
            get { return configurationToolStripMenuItem; }
        }

        public ToolStripMenuItem Setup_Model
        {
            get { return modelToolStripMenuItem; }
        }

        public ToolStripMenuItem Setup_Parameters
        {
            get { return parameterSelectorToolStripMenuItem; }
        }

        public ToolStripMenuItem Setup_Graphs
        {
            get { return chartScalesToolStripMenuItem; }
        }

        public ToolStripMenuItem Setup_SaveDefaults
        {
            get { return defaultSettingsToolStripMenuItem; }
        }

        private void dgvModel_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Rows beyond the flags list keep the default style.
            if (ModelRowOK == null || ModelRowOK.Count <= e.RowIndex)
                return;

            if (ModelRowOK[e.RowIndex])
                return;

            e.CellStyle.ForeColor = Color.Red;
            if (ItalicFont == null)
                ItalicFont = new Font(e.CellStyle.Font, FontStyle.Italic);
            e.CellStyle.Font = ItalicFont;
        }

        private void exportSweepDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing to export until a sweep is shown.
            if (CurrentSweep == null)
                return;

            exportReadingsSaveAs.FileName = "";
            if (exportReadingsSaveAs.ShowDialog() != DialogResult.OK)
                return;

            var ex = new Export(Doc);
            // FilterIndex 1 is Excel, 2 tab-separated, 3 comma-separated; only the picked well of
            // the shown sweep is written.
            if (exportReadingsSaveAs.FilterIndex == 1)
                ex.ExportRawExcel(exportReadingsSaveAs.FileName, CurrentSweep, wellSelector.SelectedIndex);
            else
                ex.ExportRawText(exportReadingsSaveAs.FileName, exportReadingsSaveAs.FilterIndex == 2 ? "\t" : ",", CurrentSweep, wellSelector.SelectedIndex);
        }
    }
}
