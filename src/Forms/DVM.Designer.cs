namespace lanleRa.Forms
{
  partial class DVM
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DVM));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.modelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.parameterSelectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.chartScalesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.defaultSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.runStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.notesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.sweepsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.tsBode = new System.Windows.Forms.ToolStripMenuItem();
      this.tsNyq = new System.Windows.Forms.ToolStripMenuItem();
      this.DVMtoolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.mainWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dVMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.bodeWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.nyquistWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.notesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sweepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.panel1 = new System.Windows.Forms.Panel();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.runStopToolStripMenuItem,
            this.notesToolStripMenuItem2,
            this.sweepsToolStripMenuItem3,
            this.tsNyq,
            this.tsBode,
            this.DVMtoolStripMenuItem3,
            this.mainWindowToolStripMenuItem,
            this.windowToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
      this.menuStrip1.Size = new System.Drawing.Size(632, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // viewToolStripMenuItem
      // 
      this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
      this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
      this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
      this.viewToolStripMenuItem.Text = "&View";
      // 
      // closeToolStripMenuItem
      // 
      this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
      this.closeToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
      this.closeToolStripMenuItem.Text = "&Close";
      this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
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
      // notesToolStripMenuItem2
      // 
      this.notesToolStripMenuItem2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.notesToolStripMenuItem2.Image = global::lanleRa.Properties.Resources.notepad;
      this.notesToolStripMenuItem2.Name = "notesToolStripMenuItem2";
      this.notesToolStripMenuItem2.Size = new System.Drawing.Size(66, 20);
      this.notesToolStripMenuItem2.Text = "&Notes";
      // 
      // sweepsToolStripMenuItem3
      // 
      this.sweepsToolStripMenuItem3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.sweepsToolStripMenuItem3.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
      this.sweepsToolStripMenuItem3.Name = "sweepsToolStripMenuItem3";
      this.sweepsToolStripMenuItem3.Size = new System.Drawing.Size(74, 20);
      this.sweepsToolStripMenuItem3.Text = "Swee&ps";
      // 
      // tsBode
      // 
      this.tsBode.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.tsBode.Image = ((System.Drawing.Image)(resources.GetObject("tsBode.Image")));
      this.tsBode.Name = "tsBode";
      this.tsBode.Size = new System.Drawing.Size(62, 20);
      this.tsBode.Text = "&Bode";
      // 
      // tsNyq
      // 
      this.tsNyq.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.tsNyq.Image = ((System.Drawing.Image)(resources.GetObject("tsNyq.Image")));
      this.tsNyq.Name = "tsNyq";
      this.tsNyq.Size = new System.Drawing.Size(76, 20);
      this.tsNyq.Text = "N&yquist";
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
      // windowToolStripMenuItem
      // 
      this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dVMToolStripMenuItem,
            this.bodeWindowToolStripMenuItem,
            this.nyquistWindowToolStripMenuItem,
            this.notesToolStripMenuItem,
            this.sweepsToolStripMenuItem,
            this.mainToolStripMenuItem});
      this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
      this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
      this.windowToolStripMenuItem.Text = "&Window";
      // 
      // dVMToolStripMenuItem
      // 
      this.dVMToolStripMenuItem.Image = global::lanleRa.Properties.Resources.ThumbnailView;
      this.dVMToolStripMenuItem.Name = "dVMToolStripMenuItem";
      this.dVMToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
      this.dVMToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.dVMToolStripMenuItem.Text = "&DVM";
      // 
      // bodeWindowToolStripMenuItem
      // 
      this.bodeWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Bode;
      this.bodeWindowToolStripMenuItem.Name = "bodeWindowToolStripMenuItem";
      this.bodeWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
      this.bodeWindowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.bodeWindowToolStripMenuItem.Text = "&Bode";
      // 
      // nyquistWindowToolStripMenuItem
      // 
      this.nyquistWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Nyquist;
      this.nyquistWindowToolStripMenuItem.Name = "nyquistWindowToolStripMenuItem";
      this.nyquistWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
      this.nyquistWindowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.nyquistWindowToolStripMenuItem.Text = "N&yquist";
      // 
      // notesToolStripMenuItem
      // 
      this.notesToolStripMenuItem.Image = global::lanleRa.Properties.Resources.notepad;
      this.notesToolStripMenuItem.Name = "notesToolStripMenuItem";
      this.notesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.notesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.notesToolStripMenuItem.Text = "&Notes";
      // 
      // sweepsToolStripMenuItem
      // 
      this.sweepsToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
      this.sweepsToolStripMenuItem.Name = "sweepsToolStripMenuItem";
      this.sweepsToolStripMenuItem.ShortcutKeyDisplayString = "";
      this.sweepsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
      this.sweepsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.sweepsToolStripMenuItem.Text = "&Sweeps";
      // 
      // mainToolStripMenuItem
      // 
      this.mainToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GoToStartViewCmd;
      this.mainToolStripMenuItem.Name = "mainToolStripMenuItem";
      this.mainToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
      this.mainToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.mainToolStripMenuItem.Text = "&Main";
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 24);
      this.panel1.Margin = new System.Windows.Forms.Padding(2);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(632, 386);
      this.panel1.TabIndex = 1;
      // 
      // DVM
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(632, 410);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MinimumSize = new System.Drawing.Size(244, 162);
      this.Name = "DVM";
      this.Text = "DVM - lanleRa";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DVM_FormClosing);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ToolStripMenuItem runStopToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem DVMtoolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem mainWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem modelToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem parameterSelectorToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem chartScalesToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem defaultSettingsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem dVMToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem bodeWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem nyquistWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem mainToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem tsBode;
    private System.Windows.Forms.ToolStripMenuItem tsNyq;
  }
}
