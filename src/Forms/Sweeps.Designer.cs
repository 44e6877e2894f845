namespace lanleRa.Forms
{
    partial class Sweeps
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sweeps));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nyquistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitOverlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosticInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSweepDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sweepsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.notesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNyq = new System.Windows.Forms.ToolStripMenuItem();
            this.tsBode = new System.Windows.Forms.ToolStripMenuItem();
            this.DVMtoolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.mainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modellerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgvReadings = new System.Windows.Forms.DataGridView();
            this.dgvModel = new System.Windows.Forms.DataGridView();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvSweeps = new System.Windows.Forms.DataGridView();
            this.saveImage = new System.Windows.Forms.SaveFileDialog();
            this.exportReadingsSaveAs = new System.Windows.Forms.SaveFileDialog();
            this.wellSelector = new lanleRa.Forms.WellSelector();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReadings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModel)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSweeps)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.runStopToolStripMenuItem,
            this.sweepsToolStripMenuItem3,
            this.notesToolStripMenuItem2,
            this.tsNyq,
            this.tsBode,
            this.DVMtoolStripMenuItem3,
            this.mainWindowToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.windowToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(728, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bodeToolStripMenuItem,
            this.nyquistToolStripMenuItem,
            this.fitOverlayToolStripMenuItem,
            this.diagnosticInformationToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveImageToolStripMenuItem,
            this.exportSweepDataToolStripMenuItem,
            this.toolStripSeparator2,
            this.closeToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // bodeToolStripMenuItem
            // 
            this.bodeToolStripMenuItem.CheckOnClick = true;
            this.bodeToolStripMenuItem.Name = "bodeToolStripMenuItem";
            this.bodeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.bodeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.bodeToolStripMenuItem.Text = "&Bode";
            this.bodeToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.Plots_CheckedChanged);
            // 
            // nyquistToolStripMenuItem
            // 
            this.nyquistToolStripMenuItem.CheckOnClick = true;
            this.nyquistToolStripMenuItem.Name = "nyquistToolStripMenuItem";
            this.nyquistToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.nyquistToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.nyquistToolStripMenuItem.Text = "&Nyquist";
            this.nyquistToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.Plots_CheckedChanged);
            // 
            // fitOverlayToolStripMenuItem
            // 
            this.fitOverlayToolStripMenuItem.CheckOnClick = true;
            this.fitOverlayToolStripMenuItem.Name = "fitOverlayToolStripMenuItem";
            this.fitOverlayToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.fitOverlayToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.fitOverlayToolStripMenuItem.Text = "Show &Fit";
            this.fitOverlayToolStripMenuItem.CheckedChanged += new System.EventHandler(this.Plots_CheckedChanged);
            // 
            // diagnosticInformationToolStripMenuItem
            // 
            this.diagnosticInformationToolStripMenuItem.CheckOnClick = true;
            this.diagnosticInformationToolStripMenuItem.Name = "diagnosticInformationToolStripMenuItem";
            this.diagnosticInformationToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.diagnosticInformationToolStripMenuItem.Text = "&Diagnostic Information";
            this.diagnosticInformationToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.diagnosticInformationToolStripMenuItem_CheckStateChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(194, 6);
            // 
            // saveImageToolStripMenuItem
            // 
            this.saveImageToolStripMenuItem.Name = "saveImageToolStripMenuItem";
            this.saveImageToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.saveImageToolStripMenuItem.Text = "&Export Graph";
            this.saveImageToolStripMenuItem.Click += new System.EventHandler(this.saveImageToolStripMenuItem_Click);
            // 
            // exportSweepDataToolStripMenuItem
            // 
            this.exportSweepDataToolStripMenuItem.Name = "exportSweepDataToolStripMenuItem";
            this.exportSweepDataToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.exportSweepDataToolStripMenuItem.Text = "E&xport Well Sweep Data";
            this.exportSweepDataToolStripMenuItem.Click += new System.EventHandler(this.exportSweepDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(194, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // runStopToolStripMenuItem
            // 
            this.runStopToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.runStopToolStripMenuItem.Enabled = false;
            this.runStopToolStripMenuItem.Image = global::lanleRa.Properties.Resources.play;
            this.runStopToolStripMenuItem.Name = "runStopToolStripMenuItem";
            this.runStopToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
            this.runStopToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.runStopToolStripMenuItem.Text = "S&tart";
            // 
            // sweepsToolStripMenuItem3
            // 
            this.sweepsToolStripMenuItem3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sweepsToolStripMenuItem3.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
            this.sweepsToolStripMenuItem3.Name = "sweepsToolStripMenuItem3";
            this.sweepsToolStripMenuItem3.Size = new System.Drawing.Size(74, 20);
            this.sweepsToolStripMenuItem3.Text = "Swee&ps";
            // 
            // notesToolStripMenuItem2
            // 
            this.notesToolStripMenuItem2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.notesToolStripMenuItem2.Image = global::lanleRa.Properties.Resources.notepad;
            this.notesToolStripMenuItem2.Name = "notesToolStripMenuItem2";
            this.notesToolStripMenuItem2.Size = new System.Drawing.Size(66, 20);
            this.notesToolStripMenuItem2.Text = "&Notes";
            // 
            // tsNyq
            // 
            this.tsNyq.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsNyq.Image = ((System.Drawing.Image)(resources.GetObject("tsNyq.Image")));
            this.tsNyq.Name = "tsNyq";
            this.tsNyq.Size = new System.Drawing.Size(76, 20);
            this.tsNyq.Text = "N&yquist";
            // 
            // tsBode
            // 
            this.tsBode.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBode.Image = ((System.Drawing.Image)(resources.GetObject("tsBode.Image")));
            this.tsBode.Name = "tsBode";
            this.tsBode.Size = new System.Drawing.Size(62, 20);
            this.tsBode.Text = "&Bode";
            // 
            // DVMtoolStripMenuItem3
            // 
            this.DVMtoolStripMenuItem3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DVMtoolStripMenuItem3.Image = global::lanleRa.Properties.Resources.ThumbnailView;
            this.DVMtoolStripMenuItem3.Name = "DVMtoolStripMenuItem3";
            this.DVMtoolStripMenuItem3.Size = new System.Drawing.Size(61, 20);
            this.DVMtoolStripMenuItem3.Text = "&DVM";
            // 
            // mainWindowToolStripMenuItem
            // 
            this.mainWindowToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mainWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GoToStartViewCmd;
            this.mainWindowToolStripMenuItem.Name = "mainWindowToolStripMenuItem";
            this.mainWindowToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.mainWindowToolStripMenuItem.Text = "&Main";
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.modelToolStripMenuItem,
            this.parameterSelectorToolStripMenuItem,
            this.chartScalesToolStripMenuItem,
            this.toolStripSeparator7,
            this.defaultSettingsToolStripMenuItem});
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.setupToolStripMenuItem.Text = "&Setup";
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.configurationToolStripMenuItem.Text = "&Hardware...";
            // 
            // modelToolStripMenuItem
            // 
            this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
            this.modelToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.modelToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.modelToolStripMenuItem.Text = "&Model...";
            // 
            // parameterSelectorToolStripMenuItem
            // 
            this.parameterSelectorToolStripMenuItem.Name = "parameterSelectorToolStripMenuItem";
            this.parameterSelectorToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.parameterSelectorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.parameterSelectorToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.parameterSelectorToolStripMenuItem.Text = "&Parameters...";
            // 
            // chartScalesToolStripMenuItem
            // 
            this.chartScalesToolStripMenuItem.Name = "chartScalesToolStripMenuItem";
            this.chartScalesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.chartScalesToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.chartScalesToolStripMenuItem.Text = "&Graphs...";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(180, 6);
            // 
            // defaultSettingsToolStripMenuItem
            // 
            this.defaultSettingsToolStripMenuItem.Name = "defaultSettingsToolStripMenuItem";
            this.defaultSettingsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.defaultSettingsToolStripMenuItem.Text = "&Default Settings";
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dVMToolStripMenuItem,
            this.bodeWindowToolStripMenuItem,
            this.nyquistWindowToolStripMenuItem,
            this.notesToolStripMenuItem,
            this.sweepsToolStripMenuItem,
            this.mainToolStripMenuItem,
            this.modellerToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.windowToolStripMenuItem.Text = "&Window";
            // 
            // dVMToolStripMenuItem
            // 
            this.dVMToolStripMenuItem.Image = global::lanleRa.Properties.Resources.ThumbnailView;
            this.dVMToolStripMenuItem.Name = "dVMToolStripMenuItem";
            this.dVMToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.dVMToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.dVMToolStripMenuItem.Text = "&DVM";
            // 
            // bodeWindowToolStripMenuItem
            // 
            this.bodeWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Bode;
            this.bodeWindowToolStripMenuItem.Name = "bodeWindowToolStripMenuItem";
            this.bodeWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.bodeWindowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.bodeWindowToolStripMenuItem.Text = "&Bode";
            // 
            // nyquistWindowToolStripMenuItem
            // 
            this.nyquistWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Nyquist;
            this.nyquistWindowToolStripMenuItem.Name = "nyquistWindowToolStripMenuItem";
            this.nyquistWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.nyquistWindowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.nyquistWindowToolStripMenuItem.Text = "N&yquist";
            // 
            // notesToolStripMenuItem
            // 
            this.notesToolStripMenuItem.Image = global::lanleRa.Properties.Resources.notepad;
            this.notesToolStripMenuItem.Name = "notesToolStripMenuItem";
            this.notesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.notesToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.notesToolStripMenuItem.Text = "&Notes";
            // 
            // sweepsToolStripMenuItem
            // 
            this.sweepsToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
            this.sweepsToolStripMenuItem.Name = "sweepsToolStripMenuItem";
            this.sweepsToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.sweepsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.sweepsToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.sweepsToolStripMenuItem.Text = "&Sweeps";
            // 
            // mainToolStripMenuItem
            // 
            this.mainToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GoToStartViewCmd;
            this.mainToolStripMenuItem.Name = "mainToolStripMenuItem";
            this.mainToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mainToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.mainToolStripMenuItem.Text = "&Main";
            // 
            // modellerToolStripMenuItem
            // 
            this.modellerToolStripMenuItem.Enabled = false;
            this.modellerToolStripMenuItem.Image = global::lanleRa.Properties.Resources.FunctionHS;
            this.modellerToolStripMenuItem.Name = "modellerToolStripMenuItem";
            this.modellerToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.modellerToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.modellerToolStripMenuItem.Text = "&Modeller";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(580, 424);
            this.splitContainer1.SplitterDistance = 244;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 24;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvReadings);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dgvModel);
            this.splitContainer2.Size = new System.Drawing.Size(244, 424);
            this.splitContainer2.SplitterDistance = 252;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 22;
            // 
            // dgvReadings
            // 
            this.dgvReadings.AllowUserToAddRows = false;
            this.dgvReadings.AllowUserToDeleteRows = false;
            this.dgvReadings.AllowUserToResizeRows = false;
            this.dgvReadings.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvReadings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvReadings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvReadings.Location = new System.Drawing.Point(0, 0);
            this.dgvReadings.Margin = new System.Windows.Forms.Padding(2);
            this.dgvReadings.Name = "dgvReadings";
            this.dgvReadings.RowHeadersVisible = false;
            this.dgvReadings.RowTemplate.Height = 24;
            this.dgvReadings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReadings.Size = new System.Drawing.Size(244, 252);
            this.dgvReadings.TabIndex = 0;
            // 
            // dgvModel
            // 
            this.dgvModel.AllowUserToAddRows = false;
            this.dgvModel.AllowUserToDeleteRows = false;
            this.dgvModel.AllowUserToResizeRows = false;
            this.dgvModel.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvModel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvModel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvModel.Location = new System.Drawing.Point(0, 0);
            this.dgvModel.Margin = new System.Windows.Forms.Padding(2);
            this.dgvModel.Name = "dgvModel";
            this.dgvModel.RowHeadersVisible = false;
            this.dgvModel.RowTemplate.Height = 24;
            this.dgvModel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvModel.Size = new System.Drawing.Size(244, 169);
            this.dgvModel.TabIndex = 0;
            this.dgvModel.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvModel_CellFormatting);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Location = new System.Drawing.Point(0, 25);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panel1);
            this.splitContainer3.Panel1.Controls.Add(this.dgvSweeps);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer3.Size = new System.Drawing.Size(728, 424);
            this.splitContainer3.SplitterDistance = 145;
            this.splitContainer3.SplitterWidth = 3;
            this.splitContainer3.TabIndex = 26;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.wellSelector);
            this.panel1.Location = new System.Drawing.Point(0, 393);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(145, 31);
            this.panel1.TabIndex = 1;
            // 
            // dgvSweeps
            // 
            this.dgvSweeps.AllowUserToAddRows = false;
            this.dgvSweeps.AllowUserToDeleteRows = false;
            this.dgvSweeps.AllowUserToResizeRows = false;
            this.dgvSweeps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSweeps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSweeps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSweeps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSweeps.Location = new System.Drawing.Point(0, 0);
            this.dgvSweeps.Margin = new System.Windows.Forms.Padding(2);
            this.dgvSweeps.Name = "dgvSweeps";
            this.dgvSweeps.RowHeadersVisible = false;
            this.dgvSweeps.RowTemplate.Height = 24;
            this.dgvSweeps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSweeps.Size = new System.Drawing.Size(145, 393);
            this.dgvSweeps.TabIndex = 0;
            this.dgvSweeps.SelectionChanged += new System.EventHandler(this.dgvSweeps_SelectionChanged);
            // 
            // saveImage
            // 
            this.saveImage.Filter = "PNG Image (*.png)|*.png|EMF File (*.emf)|*.emf";
            // 
            // exportReadingsSaveAs
            // 
            this.exportReadingsSaveAs.Filter = "Excel (*.xls)|*.xls|Tab Separated Values (*.tsv)|*.tsv|Comma Separated Values (*.csv)|*.csv";
            // 
            // wellSelector
            // 
            this.wellSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.wellSelector.AutoSize = true;
            this.wellSelector.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.wellSelector.Location = new System.Drawing.Point(3, 2);
            this.wellSelector.Name = "wellSelector";
            this.wellSelector.SelectedIndex = 0;
            this.wellSelector.Size = new System.Drawing.Size(116, 25);
            this.wellSelector.TabIndex = 0;
            // 
            // Sweeps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 449);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.splitContainer3);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Sweeps";
            this.Text = "Sweeps - lanleRa";
            this.Load += new System.EventHandler(this.Sweeps_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Sweeps_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvReadings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvModel)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSweeps)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nyquistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fitOverlayToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripMenuItem saveImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.DataGridView dgvReadings;
        private System.Windows.Forms.DataGridView dgvModel;
        private System.Windows.Forms.DataGridView dgvSweeps;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem diagnosticInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SaveFileDialog saveImage;
        private System.Windows.Forms.ToolStripMenuItem DVMtoolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem runStopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parameterSelectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartScalesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem defaultSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mainWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dVMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bodeWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nyquistWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsNyq;
        private System.Windows.Forms.ToolStripMenuItem tsBode;
        private lanleRa.Forms.WellSelector wellSelector;
        private System.Windows.Forms.ToolStripMenuItem modellerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSweepDataToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog exportReadingsSaveAs;
    }
}
