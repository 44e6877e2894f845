using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class SelectModel : Form
	{
		public SelectModel(TQSettings settings)
		{
		}

	}
}
