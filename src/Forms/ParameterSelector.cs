using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class ParameterSelector : Form
	{
		public ParameterSelector(Doc doc)
		{
		}

	}
}
