using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
    /// <summary>
    /// Status bar label whose Value (0 to 100) fills a bar behind its text
    /// </summary>
    public class TSProgressText : ToolStripStatusLabel
    {
        private int _Value;

        public int Value
        {
            get { return _Value; }
            set
            {
                _Value = Math.Max(0, Math.Min(100, value));
                Invalidate();
            }
        }

        /// <summary>
        /// The bar is translucent, so the text and image stay readable behind it
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Value > 0)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(96, Color.LimeGreen)))
                {
                    e.Graphics.FillRectangle(b, 1, 1, (Width - 2) * _Value / 100, Height - 2);
                }
            }
        }
    }
}
