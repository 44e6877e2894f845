using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class Modeller : Form
	{
		public Modeller(Doc doc, Sweep sweep, Sweep.Well well)
		{
		}
		public void LoadModel(Sweep sweep, Sweep.Well well) { }
		public void ModelChanged() { }
		public void ChartSettingsChanged() { }
	}
}
