/*
 * User control for picking one of eight wells or test channels from a drop-down, with arrow
 * buttons that step the selection by one without passing either end; each index change, including
 * one made through SelectedIndex, raises WellChanged once it has been assigned.
 */
using System;
using System.Windows.Forms;

namespace lanleRa.Forms
{
	public partial class WellSelector : UserControl
	{
		public delegate void WellChangedDel();
		public WellChangedDel WellChanged = null;

		public WellSelector()
		{
			InitializeComponent();
			cbChannel.SelectedIndex = 0;
		}

		private void bnChMinus_Click(object sender, EventArgs e)
		{
			if(cbChannel.SelectedIndex > 0)
				cbChannel.SelectedIndex--;
		}

		private void cbChannel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(WellChanged == null)
				return;
			WellChanged();
		}

		public int SelectedIndex
		{
			get { return cbChannel.SelectedIndex; }
			set { cbChannel.SelectedIndex = value; }
		}

		private void bnChPlus_Click(object sender, EventArgs e)
		{
			if(cbChannel.SelectedIndex < cbChannel.Items.Count - 1)
				cbChannel.SelectedIndex++;
		}
	}
}
