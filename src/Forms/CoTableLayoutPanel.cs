/*
 * A TableLayoutPanel that draws with WS_EX_COMPOSITED and optimized double buffering. It also
 * gives BeginUpdate and EndUpdate calls, which switch window redrawing off and on with
 * WM_SETREDRAW.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace lanleRa.Forms
{
    public class CoTableLayoutPanel : TableLayoutPanel
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            this.SetStyle(ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= NativeMethods.WS_EX_COMPOSITED;
                return cp;
            }
        }
        /// <summary>
        /// Must be paired with EndUpdate, or the panel stays undrawn. Reading Handle creates the
        /// window handle if it does not exist yet.
        /// </summary>
        public void BeginUpdate()
        {
            NativeMethods.SendMessage(Handle, NativeMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void EndUpdate()
        {
            NativeMethods.SendMessage(Handle, NativeMethods.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // The whole parent and its children are invalidated, because changes made while redraw
            // was off were never painted. The panel needs a parent for this call.
            Parent.Invalidate(true);
        }
    }
    public static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd,
            Int32 Msg, IntPtr wParam, IntPtr lParam);

        public static int WM_SETREDRAW = 0x000B;
        public static int WS_EX_COMPOSITED = 0x2000000;
    }
}
