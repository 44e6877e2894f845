using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class DVMDrawer : Control
	{
		public DVMDrawer(Doc doc)
		{
		}
		public void ParamsChanged() { }
		public void ShowSweep(Sweep s, bool updating) { }
	}
}
