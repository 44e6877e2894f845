/*
 * Table and chart column showing a well's goodness-of-fit value from the settings, with two
 * decimals on the right axis.
 */
using lanleRa.Model;
using lanleRa.Model.Circuit;

namespace lanleRa.Measurement
{
	public class GOF : Measurement
	{
		public override string ID
		{
			get { return "GOF"; }
		}

		public override double ValueFor(TQSettings settings, Sweep.Well well, Model.Circuit.Model M, double fMin, double fMax, out bool OK)
		{
			// Always OK; the model and frequency range are not used.
			OK = true;
			return settings.GOFValue(well.Stats);
		}

		public GOF()
			: base("GOF value", "", "F2", false, false, false)
		{
			ChartSeriesNameBase="GOF";
			_ColumnName = "GOF";
			WhichAxis = Displayable.Axis.Right;
		}
	}
}
