using System;
using System.Windows.Forms;

namespace lanleRa.Firmware
{
	internal class Update : Form
	{
		public delegate void UpdatePercentDel(int percent);
		public UpdatePercentDel UpdatePercent;

		public Update(string comPort)
		{
		}

	}
}
