/*
 * Interfaces that let other code reach a form's menu items through typed properties instead of the
 * concrete form type: the setup commands, the toolbar and Window-menu toggles for each view, and
 * the run/stop button.
 */
using System.Windows.Forms;


namespace lanleRa.Interfaces
{
    interface ISetupMenu
    {
        ToolStripMenuItem Setup_Hardware { get; }
        ToolStripMenuItem Setup_Model { get; }
        ToolStripMenuItem Setup_Parameters { get; }
        ToolStripMenuItem Setup_Graphs { get; }
        ToolStripMenuItem Setup_SaveDefaults { get; }
    }

    interface IWindowSelection
    {
        ToolStripMenuItem TS_DVM { get; }
        ToolStripMenuItem TS_Nyquist { get; }
        ToolStripMenuItem TS_Bode { get; }
        ToolStripMenuItem TS_Notes { get; }
        ToolStripMenuItem TS_Sweeps { get; }
        ToolStripMenuItem TS_Main { get; }

        ToolStripMenuItem Window_DVM { get; }
        ToolStripMenuItem Window_Bode { get; }
        ToolStripMenuItem Window_Nyquist { get; }
        ToolStripMenuItem Window_Notes { get; }
        ToolStripMenuItem Window_Sweeps { get; }
        ToolStripMenuItem Window_Main { get; }
        ToolStripMenuItem Window_Modeller { get; }

        /// <summary>
        /// Gives callers the sweep the implementing form currently holds, alongside its menu items.
        /// </summary>
        Sweep CurrentSweep { get; }
    }

    interface IRunStop
    {
        ToolStripMenuItem RSButton { get; }
    }
}
