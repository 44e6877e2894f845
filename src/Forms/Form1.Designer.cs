namespace lanleRa.Forms
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;

	partial class Form1
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ChartArea chartArea1 = new ChartArea();
			Legend legend1 = new Legend();
			Series series1 = new Series();
			Series series2 = new Series();
			Series series3 = new Series();
			Series series4 = new Series();
			Series series5 = new Series();
			Series series6 = new Series();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.historyChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.saveImage = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.exportGraphsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveReadingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportRawDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.biasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.parameterSelectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chartScalesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.defaultSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dVMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bodeWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nyquistWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.notesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sweepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modellerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.firmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selfTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.crashNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lotsOfFakeDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.diagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.runStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sweepsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.notesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.nyquistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DVMtoolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.experimentalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.plateViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.columnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col9ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.col12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsRunning = new TSProgressText();
			this.tsModel = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsOffset = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsFreq = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsSteps = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsRepeats = new System.Windows.Forms.ToolStripStatusLabel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.dgvResults = new System.Windows.Forms.DataGridView();
			this.exportReadingsSaveAs = new System.Windows.Forms.SaveFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openDialog = new System.Windows.Forms.OpenFileDialog();
			this.logFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.historyChart)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
			this.SuspendLayout();
			// 
			// historyChart
			// 
			chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.LightGray;
			chartArea1.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
			chartArea1.Name = "History";
			this.historyChart.ChartAreas.Add(chartArea1);
			this.historyChart.Dock = System.Windows.Forms.DockStyle.Fill;
			legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
			legend1.LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Row;
			legend1.Name = "History";
			this.historyChart.Legends.Add(legend1);
			this.historyChart.Location = new System.Drawing.Point(0, 0);
			this.historyChart.Margin = new System.Windows.Forms.Padding(2);
			this.historyChart.Name = "historyChart";
			series1.ChartArea = "History";
			series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series1.IsVisibleInLegend = false;
			series1.Legend = "History";
			series1.Name = "Fit |Z|";
			series2.ChartArea = "History";
			series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series2.IsVisibleInLegend = false;
			series2.Legend = "History";
			series2.Name = "|Z|";
			series3.ChartArea = "History";
			series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series3.IsVisibleInLegend = false;
			series3.Legend = "History";
			series3.Name = "Fit θ";
			series3.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
			series4.ChartArea = "History";
			series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series4.IsVisibleInLegend = false;
			series4.Legend = "History";
			series4.Name = "θ";
			series4.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
			series5.ChartArea = "History";
			series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series5.IsVisibleInLegend = false;
			series5.Legend = "History";
			series5.Name = "FitRealImag";
			series6.ChartArea = "History";
			series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
			series6.IsVisibleInLegend = false;
			series6.Legend = "History";
			series6.Name = "RealImag";
			this.historyChart.Series.Add(series1);
			this.historyChart.Series.Add(series2);
			this.historyChart.Series.Add(series3);
			this.historyChart.Series.Add(series4);
			this.historyChart.Series.Add(series5);
			this.historyChart.Series.Add(series6);
			this.historyChart.Size = new System.Drawing.Size(1142, 277);
			this.historyChart.TabIndex = 21;
			this.historyChart.Text = "historyChart";
			this.historyChart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.historyChart_MouseClick);
			// 
			// saveImage
			// 
			this.saveImage.Filter = "PNG Image (*.png)|*.png|EMF File (*.emf)|*.emf";
			// 
			// menuStrip1
			// 
			this.menuStrip1.AutoSize = false;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.windowToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.runStopToolStripMenuItem,
            this.sweepsToolStripMenuItem3,
            this.notesToolStripMenuItem2,
            this.nyquistToolStripMenuItem,
            this.bodeToolStripMenuItem,
            this.DVMtoolStripMenuItem3,
            this.experimentalToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
			this.menuStrip1.Size = new System.Drawing.Size(1142, 23);
			this.menuStrip1.TabIndex = 21;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.toolStripSeparator5,
            this.saveToolStripMenuItem,
            this.saveSettingsToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator4,
            this.exportGraphsToolStripMenuItem,
            this.saveReadingsToolStripMenuItem,
            this.exportRawDataToolStripMenuItem,
            this.toolStripSeparator2,
            this.recentFilesToolStripMenuItem,
            this.sampleToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 19);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.newToolStripMenuItem.Text = "&New";
			this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
			// 
			// loadToolStripMenuItem
			// 
			this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
			this.loadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.loadToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.loadToolStripMenuItem.Text = "&Open...";
			this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// saveSettingsToolStripMenuItem
			// 
			this.saveSettingsToolStripMenuItem.Name = "saveSettingsToolStripMenuItem";
			this.saveSettingsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.saveSettingsToolStripMenuItem.Text = "Sa&ve Settings...";
			this.saveSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.saveAsToolStripMenuItem.Text = "Save &As...";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
			// 
			// exportGraphsToolStripMenuItem
			// 
			this.exportGraphsToolStripMenuItem.Name = "exportGraphsToolStripMenuItem";
			this.exportGraphsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.exportGraphsToolStripMenuItem.Text = "Export &Graph...";
			this.exportGraphsToolStripMenuItem.Click += new System.EventHandler(this.exportGraphsToolStripMenuItem_Click);
			// 
			// saveReadingsToolStripMenuItem
			// 
			this.saveReadingsToolStripMenuItem.Name = "saveReadingsToolStripMenuItem";
			this.saveReadingsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.saveReadingsToolStripMenuItem.Text = "Export Readings &Table...";
			this.saveReadingsToolStripMenuItem.Click += new System.EventHandler(this.saveReadingsToolStripMenuItem_Click);
			// 
			// exportRawDataToolStripMenuItem
			// 
			this.exportRawDataToolStripMenuItem.Name = "exportRawDataToolStripMenuItem";
			this.exportRawDataToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.exportRawDataToolStripMenuItem.Text = "Export Raw &Data...";
			this.exportRawDataToolStripMenuItem.Click += new System.EventHandler(this.exportRawDataToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
			// 
			// recentFilesToolStripMenuItem
			// 
			this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
			this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.recentFilesToolStripMenuItem.Text = "&Recent Files";
			// 
			// sampleToolStripMenuItem
			// 
			this.sampleToolStripMenuItem.Name = "sampleToolStripMenuItem";
			this.sampleToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.sampleToolStripMenuItem.Text = "Sa&mple Data";
			this.sampleToolStripMenuItem.Click += new System.EventHandler(this.sampleToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.selectAllToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 19);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.copyToolStripMenuItem.Text = "&Copy Selection";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// setupToolStripMenuItem
			// 
			this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.biasToolStripMenuItem,
            this.modelToolStripMenuItem,
            this.parameterSelectorToolStripMenuItem,
            this.chartScalesToolStripMenuItem,
            this.toolStripSeparator7,
            this.defaultSettingsToolStripMenuItem});
			this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
			this.setupToolStripMenuItem.Size = new System.Drawing.Size(49, 19);
			this.setupToolStripMenuItem.Text = "&Setup";
			// 
			// configurationToolStripMenuItem
			// 
			this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
			this.configurationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.configurationToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.configurationToolStripMenuItem.Text = "&Hardware";
			this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
			// 
			// biasToolStripMenuItem
			// 
			this.biasToolStripMenuItem.Name = "biasToolStripMenuItem";
			this.biasToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.biasToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.biasToolStripMenuItem.Text = "&Bias";
			this.biasToolStripMenuItem.Click += new System.EventHandler(this.biasToolStripMenuItem_Click);
			// 
			// modelToolStripMenuItem
			// 
			this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
			this.modelToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.modelToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.modelToolStripMenuItem.Text = "&Model";
			this.modelToolStripMenuItem.Click += new System.EventHandler(this.modelToolStripMenuItem_Click);
			// 
			// parameterSelectorToolStripMenuItem
			// 
			this.parameterSelectorToolStripMenuItem.Name = "parameterSelectorToolStripMenuItem";
			this.parameterSelectorToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.parameterSelectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.parameterSelectorToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.parameterSelectorToolStripMenuItem.Text = "&Parameters";
			this.parameterSelectorToolStripMenuItem.Click += new System.EventHandler(this.parameterSelectorToolStripMenuItem_Click);
			// 
			// chartScalesToolStripMenuItem
			// 
			this.chartScalesToolStripMenuItem.Name = "chartScalesToolStripMenuItem";
			this.chartScalesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
			this.chartScalesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.chartScalesToolStripMenuItem.Text = "&Graphs";
			this.chartScalesToolStripMenuItem.Click += new System.EventHandler(this.chartScalesToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(171, 6);
			// 
			// defaultSettingsToolStripMenuItem
			// 
			this.defaultSettingsToolStripMenuItem.Name = "defaultSettingsToolStripMenuItem";
			this.defaultSettingsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.defaultSettingsToolStripMenuItem.Text = "&Default Settings";
			this.defaultSettingsToolStripMenuItem.Click += new System.EventHandler(this.defaultSettingsToolStripMenuItem_Click);
			// 
			// windowToolStripMenuItem
			// 
			this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dVMToolStripMenuItem,
            this.bodeWindowToolStripMenuItem,
            this.nyquistWindowToolStripMenuItem,
            this.notesToolStripMenuItem,
            this.sweepsToolStripMenuItem,
            this.modellerToolStripMenuItem});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 19);
			this.windowToolStripMenuItem.Text = "&Window";
			// 
			// dVMToolStripMenuItem
			// 
			this.dVMToolStripMenuItem.Image = global::lanleRa.Properties.Resources.ThumbnailView;
			this.dVMToolStripMenuItem.Name = "dVMToolStripMenuItem";
			this.dVMToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2)));
			this.dVMToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.dVMToolStripMenuItem.Text = "&DVM";
			this.dVMToolStripMenuItem.Click += new System.EventHandler(this.dVMToolStripMenuItem_Click);
			// 
			// bodeWindowToolStripMenuItem
			// 
			this.bodeWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Bode;
			this.bodeWindowToolStripMenuItem.Name = "bodeWindowToolStripMenuItem";
			this.bodeWindowToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3)));
			this.bodeWindowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.bodeWindowToolStripMenuItem.Text = "&Bode";
			this.bodeWindowToolStripMenuItem.Click += new System.EventHandler(this.bodeWindowToolStripMenuItem_Click);
			// 
			// nyquistWindowToolStripMenuItem
			// 
			this.nyquistWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Nyquist;
			this.nyquistWindowToolStripMenuItem.Name = "nyquistWindowToolStripMenuItem";
			this.nyquistWindowToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4)));
			this.nyquistWindowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.nyquistWindowToolStripMenuItem.Text = "N&yquist";
			this.nyquistWindowToolStripMenuItem.Click += new System.EventHandler(this.nyquistWindowToolStripMenuItem_Click);
			// 
			// notesToolStripMenuItem
			// 
			this.notesToolStripMenuItem.Image = global::lanleRa.Properties.Resources.notepad;
			this.notesToolStripMenuItem.Name = "notesToolStripMenuItem";
			this.notesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5)));
			this.notesToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.notesToolStripMenuItem.Text = "&Notes";
			this.notesToolStripMenuItem.Click += new System.EventHandler(this.notesToolStripMenuItem1_Click);
			// 
			// sweepsToolStripMenuItem
			// 
			this.sweepsToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
			this.sweepsToolStripMenuItem.Name = "sweepsToolStripMenuItem";
			this.sweepsToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.sweepsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F6)));
			this.sweepsToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.sweepsToolStripMenuItem.Text = "&Sweeps";
			this.sweepsToolStripMenuItem.Click += new System.EventHandler(this.sweepsToolStripMenuItem_Click);
			// 
			// modellerToolStripMenuItem
			// 
			this.modellerToolStripMenuItem.Enabled = false;
			this.modellerToolStripMenuItem.Image = global::lanleRa.Properties.Resources.FunctionHS;
			this.modellerToolStripMenuItem.Name = "modellerToolStripMenuItem";
			this.modellerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F8)));
			this.modellerToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.modellerToolStripMenuItem.Text = "&Modeller";
			this.modellerToolStripMenuItem.Click += new System.EventHandler(this.modellerToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firmwareUpdateToolStripMenuItem,
            this.selfTestToolStripMenuItem,
            this.loggingToolStripMenuItem,
            this.crashNowToolStripMenuItem,
            this.lotsOfFakeDataToolStripMenuItem,
            this.diagnosticsToolStripMenuItem,
            this.toolStripSeparator3,
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 19);
			this.helpToolStripMenuItem.Text = "&Help";
			this.helpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.helpToolStripMenuItem_DropDownOpening);
			// 
			// firmwareUpdateToolStripMenuItem
			// 
			this.firmwareUpdateToolStripMenuItem.Name = "firmwareUpdateToolStripMenuItem";
			this.firmwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.firmwareUpdateToolStripMenuItem.Text = "&Firmware Update";
			this.firmwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.firmwareUpdateToolStripMenuItem_Click);
			// 
			// selfTestToolStripMenuItem
			// 
			this.selfTestToolStripMenuItem.Name = "selfTestToolStripMenuItem";
			this.selfTestToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.selfTestToolStripMenuItem.Text = "&Self-Test";
			this.selfTestToolStripMenuItem.Visible = false;
			this.selfTestToolStripMenuItem.Click += new System.EventHandler(this.selfTestToolStripMenuItem_Click);
			// 
			// loggingToolStripMenuItem
			// 
			this.loggingToolStripMenuItem.CheckOnClick = true;
			this.loggingToolStripMenuItem.Name = "loggingToolStripMenuItem";
			this.loggingToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.loggingToolStripMenuItem.Text = "&Logging...";
			this.loggingToolStripMenuItem.Visible = false;
			this.loggingToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.loggingToolStripMenuItem_CheckStateChanged);
			// 
			// crashNowToolStripMenuItem
			// 
			this.crashNowToolStripMenuItem.Name = "crashNowToolStripMenuItem";
			this.crashNowToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.crashNowToolStripMenuItem.Text = "C&rash Now";
			this.crashNowToolStripMenuItem.Visible = false;
			this.crashNowToolStripMenuItem.Click += new System.EventHandler(this.crashNowToolStripMenuItem_Click);
			// 
			// lotsOfFakeDataToolStripMenuItem
			// 
			this.lotsOfFakeDataToolStripMenuItem.Name = "lotsOfFakeDataToolStripMenuItem";
			this.lotsOfFakeDataToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.lotsOfFakeDataToolStripMenuItem.Text = "&Lots of fake data";
			this.lotsOfFakeDataToolStripMenuItem.Visible = false;
			this.lotsOfFakeDataToolStripMenuItem.Click += new System.EventHandler(this.lotsOfFakeDataToolStripMenuItem_Click);
			// 
			// diagnosticsToolStripMenuItem
			// 
			this.diagnosticsToolStripMenuItem.Name = "diagnosticsToolStripMenuItem";
			this.diagnosticsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.diagnosticsToolStripMenuItem.Text = "&Diagnostics";
			this.diagnosticsToolStripMenuItem.Click += new System.EventHandler(this.diagnosticsToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(161, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1)));
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// runStopToolStripMenuItem
			// 
			this.runStopToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.runStopToolStripMenuItem.Enabled = false;
			this.runStopToolStripMenuItem.Image = global::lanleRa.Properties.Resources.play;
			this.runStopToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.runStopToolStripMenuItem.Name = "runStopToolStripMenuItem";
			this.runStopToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
			this.runStopToolStripMenuItem.Size = new System.Drawing.Size(59, 19);
			this.runStopToolStripMenuItem.Text = "S&tart";
			this.runStopToolStripMenuItem.Click += new System.EventHandler(this.runStopToolStripMenuItem_Click);
			// 
			// sweepsToolStripMenuItem3
			// 
			this.sweepsToolStripMenuItem3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.sweepsToolStripMenuItem3.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
			this.sweepsToolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.sweepsToolStripMenuItem3.Name = "sweepsToolStripMenuItem3";
			this.sweepsToolStripMenuItem3.Size = new System.Drawing.Size(74, 19);
			this.sweepsToolStripMenuItem3.Text = "Swee&ps";
			this.sweepsToolStripMenuItem3.Click += new System.EventHandler(this.sweepsToolStripMenuItem_Click);
			// 
			// notesToolStripMenuItem2
			// 
			this.notesToolStripMenuItem2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.notesToolStripMenuItem2.Image = global::lanleRa.Properties.Resources.notepad;
			this.notesToolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.notesToolStripMenuItem2.Name = "notesToolStripMenuItem2";
			this.notesToolStripMenuItem2.Size = new System.Drawing.Size(66, 19);
			this.notesToolStripMenuItem2.Text = "&Notes";
			this.notesToolStripMenuItem2.Click += new System.EventHandler(this.NotesToolStripMenuItem2_Click);
			// 
			// nyquistToolStripMenuItem
			// 
			this.nyquistToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.nyquistToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("nyquistToolStripMenuItem.Image")));
			this.nyquistToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.nyquistToolStripMenuItem.Name = "nyquistToolStripMenuItem";
			this.nyquistToolStripMenuItem.Size = new System.Drawing.Size(76, 19);
			this.nyquistToolStripMenuItem.Text = "N&yquist";
			this.nyquistToolStripMenuItem.Click += new System.EventHandler(this.nyquistToolStripMenuItem_Click);
			// 
			// bodeToolStripMenuItem
			// 
			this.bodeToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.bodeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bodeToolStripMenuItem.Image")));
			this.bodeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.bodeToolStripMenuItem.Name = "bodeToolStripMenuItem";
			this.bodeToolStripMenuItem.Size = new System.Drawing.Size(62, 19);
			this.bodeToolStripMenuItem.Text = "&Bode";
			this.bodeToolStripMenuItem.Click += new System.EventHandler(this.bodeToolStripMenuItem_Click);
			// 
			// DVMtoolStripMenuItem3
			// 
			this.DVMtoolStripMenuItem3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.DVMtoolStripMenuItem3.Image = global::lanleRa.Properties.Resources.ThumbnailView;
			this.DVMtoolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.DVMtoolStripMenuItem3.Name = "DVMtoolStripMenuItem3";
			this.DVMtoolStripMenuItem3.Size = new System.Drawing.Size(61, 19);
			this.DVMtoolStripMenuItem3.Text = "&DVM";
			this.DVMtoolStripMenuItem3.Click += new System.EventHandler(this.DVMtoolStripMenuItem3_Click);
			// 
			// experimentalToolStripMenuItem
			// 
			this.experimentalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plateViewToolStripMenuItem,
            this.columnToolStripMenuItem});
			this.experimentalToolStripMenuItem.Name = "experimentalToolStripMenuItem";
			this.experimentalToolStripMenuItem.Size = new System.Drawing.Size(87, 19);
			this.experimentalToolStripMenuItem.Text = "E&xperimental";
			this.experimentalToolStripMenuItem.Visible = false;
			// 
			// plateViewToolStripMenuItem
			// 
			this.plateViewToolStripMenuItem.Enabled = false;
			this.plateViewToolStripMenuItem.Name = "plateViewToolStripMenuItem";
			this.plateViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F9)));
			this.plateViewToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.plateViewToolStripMenuItem.Text = "&Plate View";
			this.plateViewToolStripMenuItem.Click += new System.EventHandler(this.plateViewToolStripMenuItem1_Click);
			// 
			// columnToolStripMenuItem
			// 
			this.columnToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.col1ToolStripMenuItem,
            this.col2ToolStripMenuItem,
            this.col3ToolStripMenuItem,
            this.col4ToolStripMenuItem,
            this.col5ToolStripMenuItem,
            this.col6ToolStripMenuItem,
            this.col7ToolStripMenuItem,
            this.col8ToolStripMenuItem,
            this.col9ToolStripMenuItem,
            this.col10ToolStripMenuItem,
            this.col11ToolStripMenuItem,
            this.col12ToolStripMenuItem});
			this.columnToolStripMenuItem.Enabled = false;
			this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
			this.columnToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.columnToolStripMenuItem.Text = "&Select Column";
			// 
			// col1ToolStripMenuItem
			// 
			this.col1ToolStripMenuItem.Name = "col1ToolStripMenuItem";
			this.col1ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col1ToolStripMenuItem.Text = "Column &1";
			this.col1ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col2ToolStripMenuItem
			// 
			this.col2ToolStripMenuItem.Name = "col2ToolStripMenuItem";
			this.col2ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col2ToolStripMenuItem.Text = "Column &2";
			this.col2ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col3ToolStripMenuItem
			// 
			this.col3ToolStripMenuItem.Name = "col3ToolStripMenuItem";
			this.col3ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col3ToolStripMenuItem.Text = "Column &3";
			this.col3ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col4ToolStripMenuItem
			// 
			this.col4ToolStripMenuItem.Name = "col4ToolStripMenuItem";
			this.col4ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col4ToolStripMenuItem.Text = "Column &4";
			this.col4ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col5ToolStripMenuItem
			// 
			this.col5ToolStripMenuItem.Name = "col5ToolStripMenuItem";
			this.col5ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col5ToolStripMenuItem.Text = "Column &5";
			this.col5ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col6ToolStripMenuItem
			// 
			this.col6ToolStripMenuItem.Name = "col6ToolStripMenuItem";
			this.col6ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col6ToolStripMenuItem.Text = "Column &6";
			this.col6ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col7ToolStripMenuItem
			// 
			this.col7ToolStripMenuItem.Name = "col7ToolStripMenuItem";
			this.col7ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col7ToolStripMenuItem.Text = "Column &7";
			this.col7ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col8ToolStripMenuItem
			// 
			this.col8ToolStripMenuItem.Name = "col8ToolStripMenuItem";
			this.col8ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col8ToolStripMenuItem.Text = "Column &8";
			this.col8ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col9ToolStripMenuItem
			// 
			this.col9ToolStripMenuItem.Name = "col9ToolStripMenuItem";
			this.col9ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col9ToolStripMenuItem.Text = "Column &9";
			this.col9ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col10ToolStripMenuItem
			// 
			this.col10ToolStripMenuItem.Name = "col10ToolStripMenuItem";
			this.col10ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col10ToolStripMenuItem.Text = "&Column 10";
			this.col10ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col11ToolStripMenuItem
			// 
			this.col11ToolStripMenuItem.Name = "col11ToolStripMenuItem";
			this.col11ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col11ToolStripMenuItem.Text = "C&olumn 11";
			this.col11ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// col12ToolStripMenuItem
			// 
			this.col12ToolStripMenuItem.Name = "col12ToolStripMenuItem";
			this.col12ToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.col12ToolStripMenuItem.Text = "Co&lumn 12";
			this.col12ToolStripMenuItem.Click += new System.EventHandler(this.MenuColumnSelected);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRunning,
            this.tsModel,
            this.tsOffset,
            this.tsFreq,
            this.tsSteps,
            this.tsRepeats});
			this.statusStrip1.Location = new System.Drawing.Point(0, 430);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
			this.statusStrip1.Size = new System.Drawing.Size(1142, 27);
			this.statusStrip1.TabIndex = 22;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// tsModel
			// 
			this.tsModel.AutoSize = false;
			this.tsModel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsModel.Name = "tsModel";
			this.tsModel.Size = new System.Drawing.Size(150, 22);
			this.tsModel.Text = "Model";
			this.tsModel.Click += new System.EventHandler(this.tsModel_Click);
			// 
			// tsOffset
			// 
			this.tsOffset.AutoSize = false;
			this.tsOffset.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsOffset.Name = "tsOffset";
			this.tsOffset.Size = new System.Drawing.Size(150, 22);
			this.tsOffset.Text = "Offset";
			this.tsOffset.Click += new System.EventHandler(this.tsConfigureItems_Click);
			// 
			// tsFreq
			// 
			this.tsFreq.AutoSize = false;
			this.tsFreq.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsFreq.Name = "tsFreq";
			this.tsFreq.Size = new System.Drawing.Size(150, 22);
			this.tsFreq.Text = "Freq";
			this.tsFreq.Click += new System.EventHandler(this.tsConfigureItems_Click);
			// 
			// tsSteps
			// 
			this.tsSteps.AccessibleDescription = "";
			this.tsSteps.AutoSize = false;
			this.tsSteps.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsSteps.Name = "tsSteps";
			this.tsSteps.Size = new System.Drawing.Size(150, 22);
			this.tsSteps.Text = "Steps";
			this.tsSteps.Click += new System.EventHandler(this.tsConfigureItems_Click);
			// 
			// tsRepeats
			// 
			this.tsRepeats.AutoSize = false;
			this.tsRepeats.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsRepeats.Name = "tsRepeats";
			this.tsRepeats.Size = new System.Drawing.Size(150, 22);
			this.tsRepeats.Text = "Repeats";
			this.tsRepeats.Click += new System.EventHandler(this.tsConfigureItems_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "Tab Separated Freq, Phase, Z (*.tsv)|*.tsv";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.Location = new System.Drawing.Point(0, 25);
			this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.historyChart);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.dgvResults);
			this.splitContainer1.Size = new System.Drawing.Size(1142, 409);
			this.splitContainer1.SplitterDistance = 277;
			this.splitContainer1.SplitterWidth = 3;
			this.splitContainer1.TabIndex = 23;
			// 
			// dgvResults
			// 
			this.dgvResults.AllowUserToAddRows = false;
			this.dgvResults.AllowUserToDeleteRows = false;
			this.dgvResults.AllowUserToResizeRows = false;
			this.dgvResults.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvResults.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvResults.Location = new System.Drawing.Point(0, 0);
			this.dgvResults.Margin = new System.Windows.Forms.Padding(2);
			this.dgvResults.Name = "dgvResults";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvResults.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvResults.RowHeadersVisible = false;
			this.dgvResults.RowTemplate.Height = 24;
			this.dgvResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvResults.Size = new System.Drawing.Size(1142, 129);
			this.dgvResults.TabIndex = 23;
			this.dgvResults.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvResults_CellParsing);
			this.dgvResults.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvResults_CellFormatting);
			this.dgvResults.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResults_CellEndEdit);
			this.dgvResults.SelectionChanged += new System.EventHandler(this.dgvResults_SelectionChanged);
			// 
			// exportReadingsSaveAs
			// 
			this.exportReadingsSaveAs.Filter = "Excel (*.xls)|*.xls|Tab Separated Values (*.tsv)|*.tsv|Comma Separated Values (*.c" +
    "sv)|*.csv";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "lanleRa File (*.tq)|*.tq|lanleRa Settings (*.tqset)|*.tqset";
			// 
			// openDialog
			// 
			this.openDialog.DefaultExt = "tq";
			this.openDialog.Filter = "lanleRa Files (*.tq;*.tqset)|*.tq;*.tqset|lanleRa Data Files (*.tq)|*.tq|te" +
    "thaQuick Settings Files (*.tqset)|*.tqset";
			// 
			// logFileDialog
			// 
			this.logFileDialog.Filter = "Text Files (*.txt)|*.txt";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tsRunning
			// 
			this.tsRunning.AutoSize = false;
			this.tsRunning.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsRunning.Name = "tsRunning";
			this.tsRunning.Size = new System.Drawing.Size(150, 22);
			this.tsRunning.Text = "Running";
			this.tsRunning.Value = 0;
			// 
			// Form1
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1142, 457);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MinimumSize = new System.Drawing.Size(453, 169);
			this.Name = "Form1";
			this.Text = "MisaTro lanleRa";
			this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.historyChart)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Chart historyChart;
		private SaveFileDialog saveImage;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem runStopToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private StatusStrip statusStrip1;
		private TSProgressText tsRunning;
		private ToolStripStatusLabel tsModel;
		private ToolStripStatusLabel tsFreq;
		private ToolStripStatusLabel tsSteps;
		private ToolStripStatusLabel tsOffset;
		private ToolStripMenuItem loadToolStripMenuItem;
		private OpenFileDialog openFileDialog1;
		private ToolStripStatusLabel tsRepeats;
		private SplitContainer splitContainer1;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem saveReadingsToolStripMenuItem;
		private ToolStripMenuItem exportGraphsToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private SaveFileDialog exportReadingsSaveAs;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem firmwareUpdateToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private DataGridView dgvResults;
		private ToolStripMenuItem sampleToolStripMenuItem;
		private ToolStripMenuItem bodeToolStripMenuItem;
		private SaveFileDialog saveFileDialog;
		private OpenFileDialog openDialog;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripMenuItem windowToolStripMenuItem;
		private ToolStripMenuItem sweepsToolStripMenuItem;
		private ToolStripMenuItem sweepsToolStripMenuItem3;
		private ToolStripMenuItem loggingToolStripMenuItem;
		private SaveFileDialog logFileDialog;
		private ToolStripMenuItem crashNowToolStripMenuItem;
		private ToolStripMenuItem selfTestToolStripMenuItem;
		private ToolStripMenuItem setupToolStripMenuItem;
		private ToolStripMenuItem configurationToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem selectAllToolStripMenuItem;
		private ToolStripMenuItem parameterSelectorToolStripMenuItem;
		private ToolStripMenuItem modelToolStripMenuItem;
		private ToolStripMenuItem chartScalesToolStripMenuItem;
		private ToolStripMenuItem dVMToolStripMenuItem;
		private ToolStripMenuItem notesToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem DVMtoolStripMenuItem3;
		private ToolStripMenuItem exportRawDataToolStripMenuItem;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Timer timer1;
		private ToolStripMenuItem lotsOfFakeDataToolStripMenuItem;
		private ToolStripMenuItem notesToolStripMenuItem2;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem defaultSettingsToolStripMenuItem;
		private ToolStripMenuItem recentFilesToolStripMenuItem;
		private ToolStripMenuItem diagnosticsToolStripMenuItem;
		private ToolStripMenuItem nyquistWindowToolStripMenuItem;
		private ToolStripMenuItem nyquistToolStripMenuItem;
		private ToolStripMenuItem bodeWindowToolStripMenuItem;
		private ToolStripMenuItem modellerToolStripMenuItem;
		private ToolStripMenuItem saveSettingsToolStripMenuItem;
		private ToolStripMenuItem biasToolStripMenuItem;
		private ToolStripMenuItem experimentalToolStripMenuItem;
		private ToolStripMenuItem columnToolStripMenuItem;
		private ToolStripMenuItem col1ToolStripMenuItem;
		private ToolStripMenuItem col2ToolStripMenuItem;
		private ToolStripMenuItem col3ToolStripMenuItem;
		private ToolStripMenuItem col4ToolStripMenuItem;
		private ToolStripMenuItem col5ToolStripMenuItem;
		private ToolStripMenuItem col6ToolStripMenuItem;
		private ToolStripMenuItem col7ToolStripMenuItem;
		private ToolStripMenuItem col8ToolStripMenuItem;
		private ToolStripMenuItem col9ToolStripMenuItem;
		private ToolStripMenuItem col10ToolStripMenuItem;
		private ToolStripMenuItem col11ToolStripMenuItem;
		private ToolStripMenuItem col12ToolStripMenuItem;
		private ToolStripMenuItem plateViewToolStripMenuItem;
	}
}
