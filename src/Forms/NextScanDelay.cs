using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class NextScanDelay : Form
	{
		public NextScanDelay(int seconds)
		{
		}
		public bool ScanNow;
	}
}
