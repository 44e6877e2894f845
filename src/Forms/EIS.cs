/*
 * Plots the wells of one sweep on a single chart, in Bode or Nyquist mode fixed at construction.
 * Whenever the document raises ParamsChanged, the chart is cleared and one BodeNyquist is built
 * per display-enabled well, then the current sweep is redrawn. ShowSweep hands each BodeNyquist
 * the sweep and its matching well. The Show Fit menu item toggles fit display and writes the
 * choice back to the mode's document setting. Menu items are exposed through properties for the
 * interfaces the form implements, and the ParamsChanged subscription is dropped when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MPFitLib;

using lanleRa;
using lanleRa.Charts;
using lanleRa.Interfaces;
using lanleRa.Properties;

namespace lanleRa.Forms
{
	internal class EIS : Form, IWindowSelection, IRunStop, ISetupMenu
	{
		private Doc Doc;
		/// <summary>
		/// BN and WellNum are parallel lists: BN[i] plots the well at index WellNum[i] of the
		/// sweep.
		/// </summary>
		private List<BodeNyquist> BN;
		private List<int> WellNum;
		/// <summary>
		/// True while the constructor sets the Show Fit check, so the CheckedChanged handler
		/// neither writes settings nor marks the document dirty.
		/// </summary>
		private bool SettingUp;
		private string OrigText;


		private IContainer components;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem fitOverlayToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem runStopToolStripMenuItem;
		private ToolStripMenuItem notesToolStripMenuItem2;
		private ToolStripMenuItem sweepsToolStripMenuItem3;
		private ToolStripMenuItem DVMtoolStripMenuItem3;
		private ToolStripMenuItem mainWindowToolStripMenuItem;
		private ToolStripMenuItem windowToolStripMenuItem;
		private ToolStripMenuItem setupToolStripMenuItem;
		private ToolStripMenuItem configurationToolStripMenuItem;
		private ToolStripMenuItem modelToolStripMenuItem;
		private ToolStripMenuItem parameterSelectorToolStripMenuItem;
		private ToolStripMenuItem chartScalesToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem defaultSettingsToolStripMenuItem;
		private ToolStripMenuItem dVMToolStripMenuItem;
		private ToolStripMenuItem bodeWindowToolStripMenuItem;
		private ToolStripMenuItem nyquistWindowToolStripMenuItem;
		private ToolStripMenuItem notesToolStripMenuItem;
		private ToolStripMenuItem sweepsToolStripMenuItem;
		private ToolStripMenuItem mainToolStripMenuItem;
		private ToolStripMenuItem tsBode;
		private ToolStripMenuItem tsNyq;
		private ToolStripMenuItem exportGraphToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private SaveFileDialog saveImage;
		private Panel panel1;

		/// <summary>
		/// True for Bode, false for Nyquist; selects which fit setting is used and which plots and
		/// window links are shown.
		/// </summary>
		private bool BodeMode;

		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, and docked to fill
		/// panel1.
		/// </summary>
		private System.Windows.Forms.DataVisualization.Charting.Chart TheChart;



		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EIS));
			this.menuStrip1 = new MenuStrip();
			this.viewToolStripMenuItem = new ToolStripMenuItem();
			this.fitOverlayToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.exportGraphToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.closeToolStripMenuItem = new ToolStripMenuItem();
			this.runStopToolStripMenuItem = new ToolStripMenuItem();
			this.notesToolStripMenuItem2 = new ToolStripMenuItem();
			this.sweepsToolStripMenuItem3 = new ToolStripMenuItem();
			this.tsBode = new ToolStripMenuItem();
			this.tsNyq = new ToolStripMenuItem();
			this.DVMtoolStripMenuItem3 = new ToolStripMenuItem();
			this.mainWindowToolStripMenuItem = new ToolStripMenuItem();
			this.setupToolStripMenuItem = new ToolStripMenuItem();
			this.configurationToolStripMenuItem = new ToolStripMenuItem();
			this.modelToolStripMenuItem = new ToolStripMenuItem();
			this.parameterSelectorToolStripMenuItem = new ToolStripMenuItem();
			this.chartScalesToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.defaultSettingsToolStripMenuItem = new ToolStripMenuItem();
			this.windowToolStripMenuItem = new ToolStripMenuItem();
			this.dVMToolStripMenuItem = new ToolStripMenuItem();
			this.bodeWindowToolStripMenuItem = new ToolStripMenuItem();
			this.nyquistWindowToolStripMenuItem = new ToolStripMenuItem();
			this.notesToolStripMenuItem = new ToolStripMenuItem();
			this.sweepsToolStripMenuItem = new ToolStripMenuItem();
			this.mainToolStripMenuItem = new ToolStripMenuItem();
			this.saveImage = new SaveFileDialog();
			this.panel1 = new Panel();
			this.menuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.menuStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.viewToolStripMenuItem,
				this.runStopToolStripMenuItem,
				this.notesToolStripMenuItem2,
				this.sweepsToolStripMenuItem3,
				this.tsBode,
				this.tsNyq,
				this.DVMtoolStripMenuItem3,
				this.mainWindowToolStripMenuItem,
				this.setupToolStripMenuItem,
				this.windowToolStripMenuItem
			});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
			this.menuStrip1.Size = new System.Drawing.Size(642, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.fitOverlayToolStripMenuItem,
				this.toolStripSeparator2,
				this.exportGraphToolStripMenuItem,
				this.toolStripSeparator1,
				this.closeToolStripMenuItem
			});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = "&View";
			this.fitOverlayToolStripMenuItem.CheckOnClick = true;
			this.fitOverlayToolStripMenuItem.Name = "fitOverlayToolStripMenuItem";
			this.fitOverlayToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.F);
			this.fitOverlayToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.fitOverlayToolStripMenuItem.Text = "Show &Fit";
			this.fitOverlayToolStripMenuItem.CheckedChanged += new EventHandler(this.Plots_CheckedChanged);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(156, 6);
			this.exportGraphToolStripMenuItem.Name = "exportGraphToolStripMenuItem";
			this.exportGraphToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.exportGraphToolStripMenuItem.Text = "&Export Graph";
			this.exportGraphToolStripMenuItem.Click += new EventHandler(this.exportGraphToolStripMenuItem_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.closeToolStripMenuItem.Text = "&Close";
			this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);
			this.runStopToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
			this.runStopToolStripMenuItem.Enabled = false;
			this.runStopToolStripMenuItem.Image = Resources.play;
			this.runStopToolStripMenuItem.Name = "runStopToolStripMenuItem";
			this.runStopToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.Space);
			this.runStopToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
			this.runStopToolStripMenuItem.Text = "S&tart";
			this.notesToolStripMenuItem2.Alignment = ToolStripItemAlignment.Right;
			this.notesToolStripMenuItem2.Image = Resources.notepad;
			this.notesToolStripMenuItem2.Name = "notesToolStripMenuItem2";
			this.notesToolStripMenuItem2.Size = new System.Drawing.Size(66, 20);
			this.notesToolStripMenuItem2.Text = "&Notes";
			this.sweepsToolStripMenuItem3.Alignment = ToolStripItemAlignment.Right;
			this.sweepsToolStripMenuItem3.Image = Resources.XSDSchema_GraphLeftToRight;
			this.sweepsToolStripMenuItem3.Name = "sweepsToolStripMenuItem3";
			this.sweepsToolStripMenuItem3.Size = new System.Drawing.Size(74, 20);
			this.sweepsToolStripMenuItem3.Text = "Swee&ps";
			this.tsBode.Alignment = ToolStripItemAlignment.Right;
			this.tsBode.Image = (Image)resources.GetObject("tsBode.Image");
			this.tsBode.Name = "tsBode";
			this.tsBode.Size = new System.Drawing.Size(62, 20);
			this.tsBode.Text = "&Bode";
			this.tsNyq.Alignment = ToolStripItemAlignment.Right;
			this.tsNyq.Image = (Image)resources.GetObject("tsNyq.Image");
			this.tsNyq.Name = "tsNyq";
			this.tsNyq.Size = new System.Drawing.Size(76, 20);
			this.tsNyq.Text = "N&yquist";
			this.DVMtoolStripMenuItem3.Alignment = ToolStripItemAlignment.Right;
			this.DVMtoolStripMenuItem3.Image = Resources.ThumbnailView;
			this.DVMtoolStripMenuItem3.Name = "DVMtoolStripMenuItem3";
			this.DVMtoolStripMenuItem3.Size = new System.Drawing.Size(61, 20);
			this.DVMtoolStripMenuItem3.Text = "&DVM";
			this.mainWindowToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
			this.mainWindowToolStripMenuItem.Image = Resources.XSDSchema_GoToStartViewCmd;
			this.mainWindowToolStripMenuItem.Name = "mainWindowToolStripMenuItem";
			this.mainWindowToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.mainWindowToolStripMenuItem.Text = "&Main";
			this.setupToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.configurationToolStripMenuItem,
				this.modelToolStripMenuItem,
				this.parameterSelectorToolStripMenuItem,
				this.chartScalesToolStripMenuItem,
				this.toolStripSeparator7,
				this.defaultSettingsToolStripMenuItem
			});
			this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
			this.setupToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
			this.setupToolStripMenuItem.Text = "&Setup";
			this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
			this.configurationToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.H);
			this.configurationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.configurationToolStripMenuItem.Text = "&Hardware...";
			this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
			this.modelToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.M);
			this.modelToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.modelToolStripMenuItem.Text = "&Model...";
			this.parameterSelectorToolStripMenuItem.Name = "parameterSelectorToolStripMenuItem";
			this.parameterSelectorToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.parameterSelectorToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.R);
			this.parameterSelectorToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.parameterSelectorToolStripMenuItem.Text = "&Parameters...";
			this.chartScalesToolStripMenuItem.Name = "chartScalesToolStripMenuItem";
			this.chartScalesToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.G);
			this.chartScalesToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.chartScalesToolStripMenuItem.Text = "&Graphs...";
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(180, 6);
			this.defaultSettingsToolStripMenuItem.Name = "defaultSettingsToolStripMenuItem";
			this.defaultSettingsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.defaultSettingsToolStripMenuItem.Text = "&Default Settings";
			this.windowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.dVMToolStripMenuItem,
				this.bodeWindowToolStripMenuItem,
				this.nyquistWindowToolStripMenuItem,
				this.notesToolStripMenuItem,
				this.sweepsToolStripMenuItem,
				this.mainToolStripMenuItem
			});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
			this.windowToolStripMenuItem.Text = "&Window";
			this.dVMToolStripMenuItem.Image = Resources.ThumbnailView;
			this.dVMToolStripMenuItem.Name = "dVMToolStripMenuItem";
			this.dVMToolStripMenuItem.ShortcutKeys = Keys.F2;
			this.dVMToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.dVMToolStripMenuItem.Text = "&DVM";
			this.bodeWindowToolStripMenuItem.Image = Resources.Bode;
			this.bodeWindowToolStripMenuItem.Name = "bodeWindowToolStripMenuItem";
			this.bodeWindowToolStripMenuItem.ShortcutKeys = Keys.F3;
			this.bodeWindowToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.bodeWindowToolStripMenuItem.Text = "&Bode";
			this.nyquistWindowToolStripMenuItem.Image = Resources.Nyquist;
			this.nyquistWindowToolStripMenuItem.Name = "nyquistWindowToolStripMenuItem";
			this.nyquistWindowToolStripMenuItem.ShortcutKeys = Keys.F4;
			this.nyquistWindowToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.nyquistWindowToolStripMenuItem.Text = "N&yquist";
			this.notesToolStripMenuItem.Image = Resources.notepad;
			this.notesToolStripMenuItem.Name = "notesToolStripMenuItem";
			this.notesToolStripMenuItem.ShortcutKeys = Keys.F5;
			this.notesToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.notesToolStripMenuItem.Text = "&Notes";
			this.sweepsToolStripMenuItem.Image = Resources.XSDSchema_GraphLeftToRight;
			this.sweepsToolStripMenuItem.Name = "sweepsToolStripMenuItem";
			this.sweepsToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.sweepsToolStripMenuItem.ShortcutKeys = Keys.F6;
			this.sweepsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.sweepsToolStripMenuItem.Text = "&Sweeps";
			this.mainToolStripMenuItem.Image = Resources.XSDSchema_GoToStartViewCmd;
			this.mainToolStripMenuItem.Name = "mainToolStripMenuItem";
			this.mainToolStripMenuItem.ShortcutKeys = Keys.F7;
			this.mainToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
			this.mainToolStripMenuItem.Text = "&Main";
			this.saveImage.Filter = "PNG Image (*.png)|*.png|EMF File (*.emf)|*.emf";
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(642, 372);
			this.panel1.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(642, 396);
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.menuStrip1);
			base.MainMenuStrip = this.menuStrip1;
			base.Margin = new System.Windows.Forms.Padding(2);
			base.Name = "EIS";
			this.Text = "EIS - lanleRa";
			base.FormClosing += new FormClosingEventHandler(this.Bode_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// May be null, in which case each plot is filled with a null well.
		/// </summary>
		public Sweep CurrentSweep { get; set; }


		/// <summary>
		/// InitializeComponent must run before the menu items are touched, and TheChart must exist
		/// before the ParamsChanged call at the end, which clears it.
		/// </summary>
		public EIS(Doc doc, bool bodeMode)
		{
			BodeMode = bodeMode;

			Doc = doc;
			InitializeComponent();

			Text = (bodeMode ? "Bode" : "Nyquist") + " - lanleRa";
			OrigText = Text;
			Icon = Resources.app;

			TheChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			TheChart.Dock = DockStyle.Fill;
			TheChart.Location = new Point(0, 0);
			TheChart.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			TheChart.Name = "chart1";
			TheChart.Size = new Size(5, 5);
			TheChart.TabIndex = 0;
			TheChart.Text = "chart1";
			panel1.Controls.Add(TheChart);

			SettingUp = true;
			// Assigning Checked raises CheckedChanged, hence the SettingUp guard around it.
			fitOverlayToolStripMenuItem.Checked = BodeMode ? Doc.Settings.EISBodeFitOverlay : Doc.Settings.EISNyquistFitOverlay;
			SettingUp = false;
			Doc.ParamsChanged += ParamsChanged;

			// Only the link to the other plot type is shown; a window never offers a link to its
			// own kind.
			nyquistWindowToolStripMenuItem.Visible = BodeMode;
			bodeWindowToolStripMenuItem.Visible = !BodeMode;
			tsNyq.Visible = BodeMode;
			tsBode.Visible = !BodeMode;

			// Builds the initial plots; CurrentSweep is still null here, so they are filled with
			// no data.
			ParamsChanged();
		}

		private void Bode_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Unsubscribing keeps the document from calling into a closed form.
			Doc.ParamsChanged -= ParamsChanged;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Full rebuild: every BodeNyquist is recreated, because the set of displayed wells may
		/// have changed.
		/// </summary>
		private void ParamsChanged()
		{
			InitCharts();

			BN = new List<BodeNyquist>();
			WellNum = new List<int>();

			// For example, DisplayWells {false, true, true} gives WellNum {1, 2} and two plots,
			// and only the first is built with true.
			for (int i = 0; i < Doc.Settings.DisplayWells.Length; i++)
			{
				if (Doc.Settings.DisplayWells[i])
				{
					WellNum.Add(i);
					BN.Add(new BodeNyquist(TheChart, i, BN.Count == 0));
				}
			}

			HideShowChartAreas();
			// Passes updating as false, so the redraw is never skipped.
			ShowSweep(CurrentSweep, false);
		}

		public void ShowSweep(Sweep sweep, bool updating)
		{
			// Live updates for a sweep other than the displayed one are ignored, while explicit
			// calls (updating false) switch to the new sweep.
			if (updating && CurrentSweep != sweep)
			{
				return;
			}

			CurrentSweep = sweep;

			for (int i = 0; i < BN.Count; i++)
			{
				// WellNum[i] translates the plot index into the index within sweep.Wells.
				BN[i].FillChart(CurrentSweep, CurrentSweep != null ? CurrentSweep.Wells[WellNum[i]] : null);
			}
		}


		private void Plots_CheckedChanged(object sender, EventArgs e)
		{
			if (SettingUp)
			{
				return;
			}

			if (BodeMode)
			{
				Doc.Settings.EISBodeFitOverlay = fitOverlayToolStripMenuItem.Checked;
			}
			else
			{
				Doc.Settings.EISNyquistFitOverlay = fitOverlayToolStripMenuItem.Checked;
			}

			// The overlay choice is stored in the document settings, so the document is marked as
			// changed.
			Doc.SetDirty(true);
			HideShowChartAreas();
			ShowSweep(CurrentSweep, false);
		}

		private void HideShowChartAreas()
		{
			bool ShowFit = fitOverlayToolStripMenuItem.Checked;

			foreach (BodeNyquist bn in BN)
			{
				// Bode mode shows only the Bode plots and Nyquist mode only the Nyquist plots;
				// fits follow the menu check.
				bn.ShowPlots(BodeMode, !BodeMode, ShowFit);
			}
		}

		/// <summary>
		/// Removes every series, area and title, so the BodeNyquist objects must be rebuilt or set
		/// up again before drawing.
		/// </summary>
		private void InitCharts()
		{
			TheChart.Series.Clear();
			TheChart.ChartAreas.Clear();
			TheChart.Titles.Clear();
		}

		/// <summary>
		/// Unlike ParamsChanged, this re-creates the chart contents for the existing BN list
		/// without rebuilding the list.
		/// </summary>
		public void SetupChart()
		{
			InitCharts();

			// Only the first BodeNyquist gets true, matching the flag given at construction.
			bool first = true;
			foreach (BodeNyquist bn in BN)
			{
				bn.SetupChart(first);
				first = false;
			}

			ShowSweep(CurrentSweep, false);
			HideShowChartAreas();
		}

		#region Menu shuffle functions and properties
		public ToolStripMenuItem RSButton
		{
			get
			{
				return runStopToolStripMenuItem;
			}
		}

		public ToolStripMenuItem TS_DVM
		{
			get
			{
				return DVMtoolStripMenuItem3;
			}
		}

		public ToolStripMenuItem TS_Bode
		{
			get
			{
				return tsBode;
			}
		}

		public ToolStripMenuItem TS_Nyquist
		{
			get
			{
				return tsNyq;
			}
		}

		public ToolStripMenuItem TS_Notes
		{
			get
			{
				return notesToolStripMenuItem2;
			}
		}

		public ToolStripMenuItem TS_Sweeps
		{
			get
			{
				return sweepsToolStripMenuItem3;
			}
		}

		public ToolStripMenuItem TS_Main
		{
			get
			{
				return mainWindowToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_DVM
		{
			get
			{
				return dVMToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_Bode
		{
			get
			{
				return bodeWindowToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_Nyquist
		{
			get
			{
				return nyquistWindowToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_Notes
		{
			get
			{
				return notesToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_Sweeps
		{
			get
			{
				return sweepsToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Window_Main
		{
			get
			{
				return mainToolStripMenuItem;
			}
		}

		/// <summary>
		/// This form has no modeller item, so null is returned.
		/// </summary>
		public ToolStripMenuItem Window_Modeller
		{
			get
			{
				return null;
			}
		}

		public ToolStripMenuItem Setup_Hardware
		{
			get
			{
				return configurationToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Setup_Model
		{
			get
			{
				return modelToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Setup_Parameters
		{
			get
			{
				return parameterSelectorToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Setup_Graphs
		{
			get
			{
				return chartScalesToolStripMenuItem;
			}
		}

		public ToolStripMenuItem Setup_SaveDefaults
		{
			get
			{
				return defaultSettingsToolStripMenuItem;
			}
		}
		#endregion

		private void exportGraphToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clearing the name stops the dialog from proposing the previous export's file.
			saveImage.FileName = "";

			if (saveImage.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// FilterIndex is 1-based, so 1 is the PNG entry of the filter and any other choice
			// saves as EMF.
			Helper.SaveGraph(TheChart, saveImage.FileName, saveImage.FilterIndex == 1);
		}
	}
}
