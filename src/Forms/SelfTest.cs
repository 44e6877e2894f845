using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class SelfTest : Form
	{
		public SelfTest(Device dev)
		{
		}

	}
}
