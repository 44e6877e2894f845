/*
 * Draws a 96-well plate as 12 numbered column buttons over 8 lettered rows, and tells Dev which
 * column's wells go on the instrument's channels. A column click takes the index from the button's
 * Tag, passes it to Dev.ColSelect and repaints, so plate_Paint fills and labels only that column's
 * wells. Done calls Dev.ColSelectDone and then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	/// <summary>
	/// A 96-well plate: choosing one of its 12 columns puts that column's 8 wells on the
	/// instrument's 8 channels
	/// </summary>
	internal class Plate96 : Form
	{
		private const int Columns = 12;
		private const int Rows = 8;
		private const int Pitch = 36;

		private Device Dev;
		private Doc Doc;

		// The chosen column, 0 to 11, or -1 while none is chosen.
		private int Column = -1;

		private Button[] bnColumns;
		private Panel plate;
		private Button bnDone;

		public Plate96(Device dev, Doc doc)
		{
			Dev = dev;
			Doc = doc;
			InitializeComponent();
			Icon = Properties.Resources.app;
		}

		private void InitializeComponent()
		{
			ClientSize = new Size(40 + Columns * Pitch + 12, 44 + Rows * Pitch + 46);
			bnColumns = new Button[Columns];
			for (int c = 0; c < Columns; c++)
			{
				bnColumns[c] = new Button() { Text = (c + 1).ToString(), Tag = c, Location = new Point(40 + c * Pitch, 12), Size = new Size(Pitch - 4, 23) };
				bnColumns[c].Click += bnColumn_Click;
				Controls.Add(bnColumns[c]);
			}
			for (int r = 0; r < Rows; r++)
			{
				Controls.Add(new Label() { Text = ((char)('A' + r)).ToString(), AutoSize = true, Location = new Point(18, 44 + r * Pitch + Pitch / 2 - 7) });
			}
			plate = new Panel() { Location = new Point(40, 44), Size = new Size(Columns * Pitch, Rows * Pitch) };
			plate.Paint += plate_Paint;
			bnDone = new Button() { Text = "&Done", Location = new Point(ClientSize.Width - 87, ClientSize.Height - 35), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			bnDone.Click += bnDone_Click;

			Controls.Add(plate);
			Controls.Add(bnDone);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Plate View - lanleRa";
		}

		private void bnColumn_Click(object sender, EventArgs e)
		{
			Column = (int)((Button)sender).Tag;
			Dev.ColSelect(Column);
			plate.Invalidate();
		}

		private void bnDone_Click(object sender, EventArgs e)
		{
			Dev.ColSelectDone();
			Close();
		}

		private void plate_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			StringFormat centred = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			for (int c = 0; c < Columns; c++)
			{
				for (int r = 0; r < Rows; r++)
				{
					// Each well is 30 px across, inset 2 px in its 36 px cell; for example column
					// 3, row B (c = 2, r = 1) spans x 74 to 104 and y 38 to 68.
					Rectangle well = new Rectangle(c * Pitch + 2, r * Pitch + 2, Pitch - 6, Pitch - 6);
					if (c == Column)
					{
						// Row A is the instrument's first well, row H its last.
						g.FillEllipse(new SolidBrush(Colors.ChartWindowBg), well);
						g.DrawString(Doc.WellName(r, Doc.NameStyle.Compact), Font, Brushes.Black, well, centred);
					}
					g.DrawEllipse(Pens.Gray, well);
				}
			}
		}
	}
}
