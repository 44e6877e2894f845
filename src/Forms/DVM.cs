/*
 * Hosts a DVMDrawer that fills the panel below the menu. Its menu items are handed out through
 * IRunStop, IWindowSelection and ISetupMenu so other code can wire up the run/stop,
 * window-switching and setup commands. The constructor subscribes the drawer to Doc.ParamsChanged
 * and calls it once, and closing the form removes that subscription. ShowSweep passes sweeps
 * straight to the drawer.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;

using lanleRa.Interfaces;

#endregion

namespace lanleRa.Forms
{
  internal partial class DVM : Form, IRunStop, IWindowSelection, ISetupMenu
  {
    #region Fields

    private readonly DVMDrawer Drawer;
    private readonly Doc Doc;

    /// <summary>
    /// Holds the title set by InitializeComponent, captured before any later change to Text.
    /// </summary>
    private readonly string OrigText;

    #endregion

    #region Constructors

    public DVM(Doc doc)
    {
      Doc = doc;

      // Must run before the panel and menu items below are touched, since it creates them.
      InitializeComponent();

      OrigText = Text;

      Icon = Properties.Resources.app;

      Drawer = new DVMDrawer(doc) { Dock = DockStyle.Fill };
      panel1.Controls.Add(Drawer);

      // Both DVM entries, the menu-bar one and the Window-menu one, are hidden on the DVM form
      // itself.
      DVMtoolStripMenuItem3.Visible = false;
      dVMToolStripMenuItem.Visible = false;

      // Doc keeps a reference to the drawer through this handler until DVM_FormClosing removes it.
      Doc.ParamsChanged += Drawer.ParamsChanged;

      // Called once by hand so the drawer reflects the parameters Doc already holds, without
      // waiting for the next change.
      Drawer.ParamsChanged();
    }

    #endregion

    #region Private Methods

    private void DVM_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Removing the same method group detaches the delegate added in the constructor.
      Doc.ParamsChanged -= Drawer.ParamsChanged;
    }

    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    #endregion

    #region Implementation of IRunStop

    /// <summary>
    /// Starts disabled, with the play image and Start text set in InitializeComponent.
    /// </summary>
    public ToolStripMenuItem RSButton
    {
      get { return runStopToolStripMenuItem; }
    }

    #endregion

    #region Implementation of IWindowSelection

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

    /// <summary>
    /// Returns null because this form's Window menu has no modeller entry.
    /// </summary>
    public ToolStripMenuItem Window_Modeller
    {
      get { return null; }
    }

    /// <summary>
    /// Always null, since this form keeps no current sweep of its own.
    /// </summary>
    public Sweep CurrentSweep
    {
      get { return null; }
    }

    /// <summary>
    /// Passes the sweep and the updating flag to the drawer unchanged.
    /// </summary>
    public void ShowSweep(Sweep s, bool updating)
    {
      Drawer.ShowSweep(s, updating);
    }

    #endregion

    #region Implementation of ISetupMenu

    /// <summary>
    /// Bound to Ctrl+H. None of the Setup items get Click handlers here, so any action comes from
    /// whoever receives them.
    /// </summary>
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

    #endregion
  }
}
