/*
 * Edits the notes text of a Doc's data in a multiline text box and keeps both in step. Edits are
 * written back into Doc.Data.Notes, and the Doc is marked dirty. When Doc.NotesChanged fires, the
 * Doc's text is pushed back into the box. The form subscribes in its constructor and unsubscribes
 * when it closes. Buttons insert a date and time stamp or a well label at the caret, or copy
 * everything to the clipboard, and properties hand the form's menu items out through the
 * implemented interfaces.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace lanleRa.Forms 	
{
	/// <summary>
	/// Editor for the notes of the current data set.
	/// </summary>
	internal class NotesEditor : System.Windows.Forms.Form,
		lanleRa.Interfaces.IRunStop, 
		lanleRa.Interfaces.ISetupMenu,
		lanleRa.Interfaces.IWindowSelection
	{
		private System.Windows.Forms.TextBox tbText;
		private System.Windows.Forms.Button bnClose;
		private System.Windows.Forms.Button bnNow;
		private System.Windows.Forms.Button bnCopyAll;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem runStopToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem DVMtoolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem mainWindowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem parameterSelectorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem chartScalesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem defaultSettingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dVMToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bodeWindowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nyquistWindowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem notesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sweepsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mainToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tsBode;
		private System.Windows.Forms.ToolStripMenuItem tsNyq;
		private System.Windows.Forms.Button bnW1;
		private System.Windows.Forms.Button bnW2;
		private System.Windows.Forms.Button bnW3;
		private System.Windows.Forms.Button bnW4;
		private System.Windows.Forms.Button bnW5;
		private System.Windows.Forms.Button bnW6;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// True only while NotesChanged sets tbText.Text, so the TextChanged that this raises does
		/// not write the same text back and mark the Doc dirty.
		/// </summary>
		private bool Initialising = false;
		private Doc Doc;
		/// <summary>
		/// May be null; WellShortcutClicked checks for that before asking whether a scan is
		/// running.
		/// </summary>
		private Device Dev;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotesEditor));
			this.tbText = new System.Windows.Forms.TextBox();
			this.bnClose = new System.Windows.Forms.Button();
			this.bnNow = new System.Windows.Forms.Button();
			this.bnCopyAll = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.runStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.notesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.sweepsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsBode = new System.Windows.Forms.ToolStripMenuItem();
			this.tsNyq = new System.Windows.Forms.ToolStripMenuItem();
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
			this.bnW1 = new System.Windows.Forms.Button();
			this.bnW2 = new System.Windows.Forms.Button();
			this.bnW3 = new System.Windows.Forms.Button();
			this.bnW4 = new System.Windows.Forms.Button();
			this.bnW5 = new System.Windows.Forms.Button();
			this.bnW6 = new System.Windows.Forms.Button();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbText
			// 
			this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbText.Location = new System.Drawing.Point(12, 26);
			this.tbText.Multiline = true;
			this.tbText.Name = "tbText";
			this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbText.Size = new System.Drawing.Size(543, 362);
			this.tbText.TabIndex = 1;
			this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
			// 
			// bnClose
			// 
			this.bnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnClose.Location = new System.Drawing.Point(480, 394);
			this.bnClose.Name = "bnClose";
			this.bnClose.Size = new System.Drawing.Size(75, 23);
			this.bnClose.TabIndex = 10;
			this.bnClose.Text = "Close";
			this.bnClose.UseVisualStyleBackColor = true;
			this.bnClose.Click += new System.EventHandler(this.bnClose_Click);
			// 
			// bnNow
			// 
			this.bnNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnNow.Location = new System.Drawing.Point(12, 394);
			this.bnNow.Name = "bnNow";
			this.bnNow.Size = new System.Drawing.Size(75, 23);
			this.bnNow.TabIndex = 2;
			this.bnNow.Text = "&Today";
			this.bnNow.UseVisualStyleBackColor = true;
			this.bnNow.Click += new System.EventHandler(this.bnNow_Click);
			// 
			// bnCopyAll
			// 
			this.bnCopyAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bnCopyAll.Location = new System.Drawing.Point(93, 394);
			this.bnCopyAll.Name = "bnCopyAll";
			this.bnCopyAll.Size = new System.Drawing.Size(75, 23);
			this.bnCopyAll.TabIndex = 3;
			this.bnCopyAll.Text = "C&opy All";
			this.bnCopyAll.UseVisualStyleBackColor = true;
			this.bnCopyAll.Click += new System.EventHandler(this.bnCopyAll_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.runStopToolStripMenuItem,
            this.notesToolStripMenuItem2,
            this.sweepsToolStripMenuItem3,
            this.tsBode,
            this.tsNyq,
            this.DVMtoolStripMenuItem3,
            this.mainWindowToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.windowToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
			this.menuStrip1.Size = new System.Drawing.Size(567, 24);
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
			this.dVMToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.dVMToolStripMenuItem.Text = "&DVM";
			// 
			// bodeWindowToolStripMenuItem
			// 
			this.bodeWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Bode;
			this.bodeWindowToolStripMenuItem.Name = "bodeWindowToolStripMenuItem";
			this.bodeWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.bodeWindowToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.bodeWindowToolStripMenuItem.Text = "&Bode";
			// 
			// nyquistWindowToolStripMenuItem
			// 
			this.nyquistWindowToolStripMenuItem.Image = global::lanleRa.Properties.Resources.Nyquist;
			this.nyquistWindowToolStripMenuItem.Name = "nyquistWindowToolStripMenuItem";
			this.nyquistWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
			this.nyquistWindowToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.nyquistWindowToolStripMenuItem.Text = "N&yquist";
			// 
			// notesToolStripMenuItem
			// 
			this.notesToolStripMenuItem.Image = global::lanleRa.Properties.Resources.notepad;
			this.notesToolStripMenuItem.Name = "notesToolStripMenuItem";
			this.notesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.notesToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.notesToolStripMenuItem.Text = "&Notes";
			// 
			// sweepsToolStripMenuItem
			// 
			this.sweepsToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GraphLeftToRight;
			this.sweepsToolStripMenuItem.Name = "sweepsToolStripMenuItem";
			this.sweepsToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.sweepsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.sweepsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.sweepsToolStripMenuItem.Text = "&Sweeps";
			// 
			// mainToolStripMenuItem
			// 
			this.mainToolStripMenuItem.Image = global::lanleRa.Properties.Resources.XSDSchema_GoToStartViewCmd;
			this.mainToolStripMenuItem.Name = "mainToolStripMenuItem";
			this.mainToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.mainToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.mainToolStripMenuItem.Text = "&Main";
			// 
			// bnW1
			// 
			this.bnW1.Location = new System.Drawing.Point(207, 394);
			this.bnW1.Name = "bnW1";
			this.bnW1.Size = new System.Drawing.Size(33, 23);
			this.bnW1.TabIndex = 4;
			this.bnW1.Text = "W1";
			this.bnW1.UseVisualStyleBackColor = true;
			this.bnW1.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// bnW2
			// 
			this.bnW2.Location = new System.Drawing.Point(246, 394);
			this.bnW2.Name = "bnW2";
			this.bnW2.Size = new System.Drawing.Size(33, 23);
			this.bnW2.TabIndex = 5;
			this.bnW2.Text = "W2";
			this.bnW2.UseVisualStyleBackColor = true;
			this.bnW2.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// bnW3
			// 
			this.bnW3.Location = new System.Drawing.Point(285, 394);
			this.bnW3.Name = "bnW3";
			this.bnW3.Size = new System.Drawing.Size(33, 23);
			this.bnW3.TabIndex = 6;
			this.bnW3.Text = "W3";
			this.bnW3.UseVisualStyleBackColor = true;
			this.bnW3.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// bnW4
			// 
			this.bnW4.Location = new System.Drawing.Point(324, 394);
			this.bnW4.Name = "bnW4";
			this.bnW4.Size = new System.Drawing.Size(33, 23);
			this.bnW4.TabIndex = 7;
			this.bnW4.Text = "W4";
			this.bnW4.UseVisualStyleBackColor = true;
			this.bnW4.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// bnW5
			// 
			this.bnW5.Location = new System.Drawing.Point(363, 394);
			this.bnW5.Name = "bnW5";
			this.bnW5.Size = new System.Drawing.Size(33, 23);
			this.bnW5.TabIndex = 8;
			this.bnW5.Text = "W5";
			this.bnW5.UseVisualStyleBackColor = true;
			this.bnW5.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// bnW6
			// 
			this.bnW6.Location = new System.Drawing.Point(402, 394);
			this.bnW6.Name = "bnW6";
			this.bnW6.Size = new System.Drawing.Size(33, 23);
			this.bnW6.TabIndex = 9;
			this.bnW6.Text = "W6";
			this.bnW6.UseVisualStyleBackColor = true;
			this.bnW6.Click += new System.EventHandler(this.WellShortcutClicked);
			// 
			// NotesEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bnClose;
			this.ClientSize = new System.Drawing.Size(567, 429);
			this.Controls.Add(this.bnW6);
			this.Controls.Add(this.bnW5);
			this.Controls.Add(this.bnW4);
			this.Controls.Add(this.bnW3);
			this.Controls.Add(this.bnW2);
			this.Controls.Add(this.bnW1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.bnCopyAll);
			this.Controls.Add(this.bnNow);
			this.Controls.Add(this.bnClose);
			this.Controls.Add(this.tbText);
			this.MinimizeBox = false;
			this.Name = "NotesEditor";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Notes - lanleRa";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NotesEditor_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Always null.
		/// </summary>
		public Sweep CurrentSweep { get { return null; } }

		public NotesEditor(Doc doc, Device dev)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Dev = dev;
			this.Doc = doc;
			// Removed again in NotesEditor_FormClosing, so the Doc stops calling into this form
			// once it closes.
			Doc.NotesChanged += NotesChanged;
			this.Icon = lanleRa.Properties.Resources.app;
			// Hides both menu entries that open the notes window.
			notesToolStripMenuItem2.Visible =
			notesToolStripMenuItem.Visible = false;
			// Loads the current notes; the Initialising guard keeps this first load from marking
			// the Doc dirty.
			NotesChanged();
			// Puts the caret at the end of the loaded text.
			tbText.SelectionStart = tbText.Text.Length;
			tbText.SelectionLength = 0;
		}

		private void bnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void tbText_TextChanged(object sender, System.EventArgs e)
		{
			if (Initialising)
				return;
			// Stored notes use "\n" line ends and the text box uses "\r\n", so typing "a", Enter,
			// "b" stores "a\nb".
			Doc.Data.Notes = tbText.Text.Replace("\r\n","\n");
			Doc.SetDirty(true);
		}

		void NotesChanged()
		{
			Initialising = true;
			// Turns the stored "\n" line ends back into "\r\n" for the text box.
			tbText.Text = Doc.Data.Notes.Replace("\n", "\r\n");
			Initialising = false;
		}

		private void InsertText(string what)
		{
			// Inserts at the start of any selection and leaves the selected text in place.
			int where = tbText.SelectionStart;
			// Replacing the whole Text raises TextChanged, so the insertion reaches Doc.Data.Notes
			// and marks the Doc dirty, and it resets the caret.
			tbText.Text = tbText.Text.Insert(where, what);
			// Puts the caret after the inserted text: with the caret at 4, inserting "Well 2, " (8
			// characters) leaves it at 12.
			tbText.SelectionStart = where + what.Length;
			SetFocus();
		}
		private void SetFocus()
		{
			// Scrolls to the caret and returns focus to the text box, so typing can go on after a
			// button click.
			tbText.ScrollToCaret();
			tbText.Focus();
		}
		private void bnNow_Click(object sender, System.EventArgs e)
		{
			DateTime d = DateTime.Now;
			// Uses the current culture's long date and short time formats.
			string now = d.ToLongDateString()+" "+d.ToShortTimeString();
			InsertText(now);
		}

		private void bnCopyAll_Click(object sender, System.EventArgs e)
		{
			// The clipboard takes no empty text.
			if (tbText.Text.Length > 0)
				Clipboard.SetText(tbText.Text);
			SetFocus();
		}

		private void NotesEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.Doc.NotesChanged -= this.NotesChanged;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// These properties hand the menu items to code outside this form through the implemented
		/// interfaces; Window_Modeller returns null because this form has no such item.
		/// </summary>
		public ToolStripMenuItem RSButton { get { return runStopToolStripMenuItem; } }
		public ToolStripMenuItem TS_DVM { get { return DVMtoolStripMenuItem3; } }
		public ToolStripMenuItem TS_Bode { get { return tsBode; } }
		public ToolStripMenuItem TS_Nyquist { get { return tsNyq; } }
		public ToolStripMenuItem TS_Notes { get { return notesToolStripMenuItem2; } }
		public ToolStripMenuItem TS_Sweeps { get { return sweepsToolStripMenuItem3; } }
		public ToolStripMenuItem TS_Main { get { return mainWindowToolStripMenuItem; } }
		public ToolStripMenuItem Window_DVM { get { return dVMToolStripMenuItem; } }
		public ToolStripMenuItem Window_Bode { get { return bodeWindowToolStripMenuItem; } }
		public ToolStripMenuItem Window_Nyquist { get { return nyquistWindowToolStripMenuItem; } }
		public ToolStripMenuItem Window_Notes { get { return notesToolStripMenuItem; } }
		public ToolStripMenuItem Window_Sweeps { get { return sweepsToolStripMenuItem; } }
		public ToolStripMenuItem Window_Main { get { return mainToolStripMenuItem; } }
		public ToolStripMenuItem Window_Modeller { get { return null; } }
		public ToolStripMenuItem Setup_Hardware { get { return configurationToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Model { get { return modelToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Parameters { get { return parameterSelectorToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Graphs { get { return chartScalesToolStripMenuItem; } }
		public ToolStripMenuItem Setup_SaveDefaults { get { return defaultSettingsToolStripMenuItem; } }

		/// <summary>
		/// Inserts a well label, with the elapsed time since the
		/// first sweep when a scan is running.
		/// </summary>
		private void WellShortcutClicked(object sender, EventArgs e)
		{
			// Does nothing unless a Button raised the click.
			if (!(sender is Button))
				return;
			Button[] wellButtons = new Button[] { bnW1, bnW2, bnW3, bnW4, bnW5, bnW6 };
			// Gives 0 to 5 for bnW1 to bnW6 and -1 for any other button, which the range check
			// then rejects.
			int whichWell = Array.IndexOf(wellButtons, sender);
			if (whichWell >= 0 && whichWell <= 5)
			{
				string time = "";
				// Elapsed time is added only while Dev reports a scan and at least one sweep
				// exists.
				if (Dev != null && Dev.Scanning)
				{
					// Seconds since the first sweep, truncated by the int cast: 75.9 s gives " 75
					// s: ".
					if (Doc.Data.Sweeps.Count > 0)
						time = " " + 
							((int)DateTime.Now.Subtract(Doc.Data.Sweeps[0].When).TotalSeconds).ToString() +
							" s: ";
				}
				// Label numbers start at 1: bnW3 while scanning gives "Well 3, 75 s:  " with a
				// trailing space, and otherwise "Well 3, ".
				InsertText("Well " + (whichWell + 1) + "," + time + ' ');
			}
		}
	}
}
