using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class About : Form
	{
		public About()
		{
		}

	}
}
