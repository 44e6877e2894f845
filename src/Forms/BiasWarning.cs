using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	internal class BiasWarning : Form
	{
		public BiasWarning(int deviceMv, int documentMv)
		{
		}
		public enum Choices { UseCurrent, ApplyNew, LeaveBoth };
		public Choices Response = Choices.LeaveBoth;
	}
}
