using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class Plate96 : Form
	{
		public Plate96(Device dev, Doc doc)
		{
		}

	}
}
