using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using lanleRa.Charts;
using lanleRa.Interfaces;
using lanleRa.Model;
using lanleRa.Properties;

namespace lanleRa.Forms
{
	/// <summary>
	/// Shows the model fit of one well of one sweep, and lets the fit be rerun from edited guesses
	/// and locks. It has no run/stop button, because Form1 does not keep one here up to date.
	/// </summary>
	internal class Modeller : Form, IWindowSelection, ISetupMenu
	{
		private readonly Doc Doc;
		private readonly DataTable ParamTab = new DataTable("Parameters");
		private bool SettingUp;
		private BodeNyquist BN;

		/// <summary>
		/// The parameters the table edits: a copy of the well's model, so guesses and locks edited
		/// here leave the well's fit alone until Fit makes this the well's model.
		/// </summary>
		private Model.Circuit.Model M;

		private WellSelector wellSelector;
		private DataGridView dgvParams;
		private Button bnEstimate;
		private Button bnFit;
		private Chart TheChart;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem configurationToolStripMenuItem;
		private ToolStripMenuItem modelToolStripMenuItem;
		private ToolStripMenuItem parameterSelectorToolStripMenuItem;
		private ToolStripMenuItem chartScalesToolStripMenuItem;
		private ToolStripMenuItem defaultSettingsToolStripMenuItem;
		private ToolStripMenuItem dVMToolStripMenuItem;
		private ToolStripMenuItem bodeWindowToolStripMenuItem;
		private ToolStripMenuItem nyquistWindowToolStripMenuItem;
		private ToolStripMenuItem notesToolStripMenuItem;
		private ToolStripMenuItem sweepsToolStripMenuItem;
		private ToolStripMenuItem mainToolStripMenuItem;

		public Sweep CurrentSweep { get; private set; }

		public Modeller(Doc doc, Sweep sweep, Sweep.Well well)
		{
			Doc = doc;
			InitializeComponent();
			Icon = Resources.app;

			ParamTab.Columns.Add("Param", typeof(string));
			ParamTab.Columns.Add("Guess", typeof(string));
			ParamTab.Columns.Add("Fit", typeof(string));
			ParamTab.Columns.Add("Error %", typeof(string));
			ParamTab.Columns.Add("Lock", typeof(bool));
			dgvParams.DataSource = ParamTab;
			foreach (DataGridViewColumn dgc in dgvParams.Columns)
			{
				// Only the guesses and the locks are edited here.
				dgc.ReadOnly = dgc.Name != "Guess" && dgc.Name != "Lock";
				dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
			}

			BN = new BodeNyquist(TheChart, -1, true);
			BN.ShowPlots(true, true, true);

			wellSelector.WellChanged += WellChanged;
			Doc.SweepFitDone += SweepFitDone;

			LoadModel(sweep, well);
		}

		private void InitializeComponent()
		{
			menuStrip1 = new MenuStrip();
			ToolStripMenuItem view = new ToolStripMenuItem("&View");
			closeToolStripMenuItem = new ToolStripMenuItem("&Close");
			closeToolStripMenuItem.Click += closeToolStripMenuItem_Click;
			view.DropDownItems.Add(closeToolStripMenuItem);

			ToolStripMenuItem setup = new ToolStripMenuItem("&Setup");
			configurationToolStripMenuItem = new ToolStripMenuItem("&Hardware...") { ShortcutKeys = Keys.Control | Keys.H };
			modelToolStripMenuItem = new ToolStripMenuItem("&Model...") { ShortcutKeys = Keys.Control | Keys.M };
			parameterSelectorToolStripMenuItem = new ToolStripMenuItem("&Parameters...") { ShortcutKeys = Keys.Control | Keys.R };
			chartScalesToolStripMenuItem = new ToolStripMenuItem("&Graphs...") { ShortcutKeys = Keys.Control | Keys.G };
			defaultSettingsToolStripMenuItem = new ToolStripMenuItem("&Default Settings");
			setup.DropDownItems.AddRange(new ToolStripItem[] { configurationToolStripMenuItem, modelToolStripMenuItem, parameterSelectorToolStripMenuItem, chartScalesToolStripMenuItem, new ToolStripSeparator(), defaultSettingsToolStripMenuItem });

			ToolStripMenuItem window = new ToolStripMenuItem("&Window");
			dVMToolStripMenuItem = new ToolStripMenuItem("&DVM", Resources.ThumbnailView) { ShortcutKeys = Keys.F2 };
			bodeWindowToolStripMenuItem = new ToolStripMenuItem("&Bode", Resources.Bode) { ShortcutKeys = Keys.F3 };
			nyquistWindowToolStripMenuItem = new ToolStripMenuItem("N&yquist", Resources.Nyquist) { ShortcutKeys = Keys.F4 };
			notesToolStripMenuItem = new ToolStripMenuItem("&Notes", Resources.notepad) { ShortcutKeys = Keys.F5 };
			sweepsToolStripMenuItem = new ToolStripMenuItem("&Sweeps", Resources.XSDSchema_GraphLeftToRight) { ShortcutKeys = Keys.F6 };
			mainToolStripMenuItem = new ToolStripMenuItem("&Main", Resources.XSDSchema_GoToStartViewCmd) { ShortcutKeys = Keys.F7 };
			window.DropDownItems.AddRange(new ToolStripItem[] { dVMToolStripMenuItem, bodeWindowToolStripMenuItem, nyquistWindowToolStripMenuItem, notesToolStripMenuItem, sweepsToolStripMenuItem, mainToolStripMenuItem });
			menuStrip1.Items.AddRange(new ToolStripItem[] { view, setup, window });

			wellSelector = new WellSelector() { Location = new Point(3, 3) };
			Panel top = new Panel() { Dock = DockStyle.Top, Height = 30 };
			top.Controls.Add(wellSelector);

			dgvParams = new DataGridView()
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				BackgroundColor = SystemColors.Window,
				RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
				ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize
			};
			dgvParams.CellClick += Helper.dgv_ClickToEdit;
			dgvParams.CurrentCellDirtyStateChanged += dgvParams_CurrentCellDirtyStateChanged;
			dgvParams.CellValueChanged += dgvParams_CellValueChanged;

			bnEstimate = new Button() { Text = "&Estimate", Location = new Point(3, 4), Size = new Size(75, 23) };
			bnEstimate.Click += bnEstimate_Click;
			bnFit = new Button() { Text = "&Fit", Location = new Point(84, 4), Size = new Size(75, 23) };
			bnFit.Click += bnFit_Click;
			Panel bottom = new Panel() { Dock = DockStyle.Bottom, Height = 31 };
			bottom.Controls.AddRange(new Control[] { bnEstimate, bnFit });

			TheChart = new Chart() { Dock = DockStyle.Fill, Name = "chart1" };

			SplitContainer split = new SplitContainer() { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
			split.Panel1.Controls.Add(dgvParams);
			split.Panel1.Controls.Add(top);
			split.Panel1.Controls.Add(bottom);
			split.Panel2.Controls.Add(TheChart);

			ClientSize = new Size(900, 560);
			Controls.Add(split);
			Controls.Add(menuStrip1);
			// Set once the split has the form's size, or it is held to its default width.
			split.SplitterDistance = 360;
			MainMenuStrip = menuStrip1;
			Text = "Modeller - lanleRa";
			FormClosed += Modeller_FormClosed;
		}

		/// <summary>
		/// Returns null when no sweep is shown.
		/// </summary>
		private Sweep.Well CurrentWell
		{
			get { return CurrentSweep == null ? null : CurrentSweep.Wells[wellSelector.SelectedIndex]; }
		}

		/// <summary>
		/// Shows another sweep; a null well keeps the one in the selector.
		/// </summary>
		public void LoadModel(Sweep sweep, Sweep.Well well)
		{
			CurrentSweep = sweep;
			if (sweep != null && well != null)
			{
				// The selector raises WellChanged on a change; ShowModel below does that work once.
				SettingUp = true;
				wellSelector.SelectedIndex = Array.IndexOf(sweep.Wells, well);
				SettingUp = false;
			}
			ShowModel();
		}

		/// <summary>
		/// The circuit in the settings has changed, so the table gets its parameters.
		/// </summary>
		public void ModelChanged()
		{
			ShowModel();
		}

		public void ChartSettingsChanged()
		{
			BN.SetupChart(true);
			BN.ShowPlots(true, true, true);
			BN.FillChart(CurrentSweep, CurrentWell);
		}

		/// <summary>
		/// Takes a fresh copy of the well's model. A well not fitted yet (after a model change, the
		/// fits are redone in the background) gets the estimate as its guesses.
		/// </summary>
		private void ShowModel()
		{
			Sweep.Well well = CurrentWell;
			M = null;
			if (well != null)
			{
				M = Doc.CreateModel();
				if (well.M != null)
				{
					for (int i = 0; i < M.Parameters.Count; i++)
					{
						M.Parameters[i].CopyFrom(well.M.Parameters[i]);
					}
					M.Parameters.Valid = well.M.Parameters.Valid;
				}
				else if (M.EstimateParameters(well.Readings))
				{
					foreach (Parameter p in M.Parameters.List)
					{
						p.Guess = p.Value;
					}
				}
			}
			FillParamTable();
			BN.FillChart(CurrentSweep, well);
		}

		/// <summary>
		/// One row per parameter in the model's order, so a row index is a parameter index. A well
		/// without a fit shows dashes for the fitted value and error, as the results table does.
		/// </summary>
		private void FillParamTable()
		{
			SettingUp = true;
			ParamTab.Rows.Clear();
			if (M != null)
			{
				bool fitted = CurrentWell.M != null;
				foreach (Parameter pm in M.Parameters.List)
				{
					string units = string.IsNullOrEmpty(pm.TableUnits) ? "" : (" (" + pm.TableUnits + ")");
					ParamTab.Rows.Add(pm.Name + units, pm.TableGuess, fitted ? pm.FormatValueForTable() : "—", fitted ? pm.ErrorPct.ToString("F2") : "—", pm.Locked);
				}
			}
			SettingUp = false;
		}

		/// <summary>
		/// A check box changes its value only when its edit is committed, so it is committed at
		/// once and the lock is taken on the click.
		/// </summary>
		private void dgvParams_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (dgvParams.IsCurrentCellDirty && dgvParams.CurrentCell is DataGridViewCheckBoxCell)
			{
				dgvParams.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// Guesses are typed in table units (e.g. kΩ) and stored in the model's units; a guess that
		/// is not a number puts the last one back.
		/// </summary>
		private void dgvParams_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (SettingUp || M == null || e.RowIndex < 0 || e.RowIndex >= M.Parameters.Count)
			{
				return;
			}

			Parameter p = M.Parameters[e.RowIndex];
			DataGridViewCell cell = dgvParams.Rows[e.RowIndex].Cells[e.ColumnIndex];
			string column = dgvParams.Columns[e.ColumnIndex].Name;
			if (column == "Guess")
			{
				double v;
				if (double.TryParse(cell.Value as string, out v))
				{
					p.Guess = p.FromTable(v);
				}
				else
				{
					SettingUp = true;
					cell.Value = p.TableGuess;
					SettingUp = false;
				}
			}
			else if (column == "Lock")
			{
				p.Locked = cell.Value is bool && (bool)cell.Value;
			}
		}

		private void bnEstimate_Click(object sender, EventArgs e)
		{
			Sweep.Well well = CurrentWell;
			if (well == null)
			{
				return;
			}

			// The estimate is made on a model of its own, so the table's locks and limits stay; a
			// locked parameter keeps the value it is locked at.
			Model.Circuit.Model est = Doc.CreateModel();
			if (!est.EstimateParameters(well.Readings))
			{
				return;
			}
			for (int i = 0; i < M.Parameters.Count; i++)
			{
				if (!M.Parameters[i].Locked)
				{
					M.Parameters[i].Guess = est.Parameters[i].Value;
				}
			}
			FillParamTable();
		}

		/// <summary>
		/// Fits as Doc.DoFittingForSweep does, but from the table's guesses and locks: a locked
		/// parameter is pinned at its guess. The result becomes the well's model, and
		/// SweepFitDone updates the results table, the history chart and the open windows.
		/// </summary>
		private void bnFit_Click(object sender, EventArgs e)
		{
			Sweep.Well well = CurrentWell;
			if (well == null)
			{
				return;
			}

			foreach (Parameter p in M.Parameters.List)
			{
				p.Value = p.Guess;
			}
			M.Parameters.ResetErrors();
			M.Parameters.Valid = true;
			well.M = M;
			LMFitter3 fitter = new LMFitter3();
			fitter.FitIt(well, false);
			fitter.FitIt(well, true);
			Doc.SweepFitDone(CurrentSweep);
		}

		/// <summary>
		/// A fit of the sweep on show, here or in the background, replaces the table's copy.
		/// </summary>
		private void SweepFitDone(Sweep sweep)
		{
			if (sweep == CurrentSweep)
			{
				ShowModel();
			}
		}

		private void WellChanged()
		{
			if (SettingUp)
			{
				return;
			}
			ShowModel();
		}

		private void Modeller_FormClosed(object sender, FormClosedEventArgs e)
		{
			Doc.SweepFitDone -= SweepFitDone;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Menu shuffle properties
		// The window has no bar of window buttons, only the Window menu, so the TS items are null.
		public ToolStripMenuItem TS_DVM { get { return null; } }
		public ToolStripMenuItem TS_Nyquist { get { return null; } }
		public ToolStripMenuItem TS_Bode { get { return null; } }
		public ToolStripMenuItem TS_Notes { get { return null; } }
		public ToolStripMenuItem TS_Sweeps { get { return null; } }
		public ToolStripMenuItem TS_Main { get { return null; } }

		public ToolStripMenuItem Window_DVM { get { return dVMToolStripMenuItem; } }
		public ToolStripMenuItem Window_Bode { get { return bodeWindowToolStripMenuItem; } }
		public ToolStripMenuItem Window_Nyquist { get { return nyquistWindowToolStripMenuItem; } }
		public ToolStripMenuItem Window_Notes { get { return notesToolStripMenuItem; } }
		public ToolStripMenuItem Window_Sweeps { get { return sweepsToolStripMenuItem; } }
		public ToolStripMenuItem Window_Main { get { return mainToolStripMenuItem; } }

		/// <summary>
		/// This is the modeller, so it has no item to open it.
		/// </summary>
		public ToolStripMenuItem Window_Modeller { get { return null; } }

		public ToolStripMenuItem Setup_Hardware { get { return configurationToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Model { get { return modelToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Parameters { get { return parameterSelectorToolStripMenuItem; } }
		public ToolStripMenuItem Setup_Graphs { get { return chartScalesToolStripMenuItem; } }
		public ToolStripMenuItem Setup_SaveDefaults { get { return defaultSettingsToolStripMenuItem; } }
		#endregion
	}
}
