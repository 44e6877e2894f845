using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class HardwareSetup : Form
	{
		public HardwareSetup(TQSettings settings, bool scanning)
		{
		}

	}
}
