using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class DefaultSettings : Form
	{
		public DefaultSettings(Doc doc)
		{
		}

	}
}
