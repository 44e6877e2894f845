/*
 * Models impedance as a series resistor plus two blocks, each a constant-phase element (Q, α) in
 * parallel with a resistor, and gives the fitting code its seven parameters, start values and
 * limits. Doc.Settings.ResOhms decides whether each resistor is held as ohms or as siemens; CalcAt
 * and EstimateParameters read the same setting to convert values and to pick parameter names.
 * EstimateParameters ignores the measured data and always sets the same start values.
 */
using System;
using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
	/// <summary>
	/// An R in series with two Q||R elements, i.e. C replaced by CPE.
	/// </summary>
	public class QRQR_B : Model
	{
		/// <summary>
		/// Holds the seven parameters in the order added at the end of the constructor; Parameters
		/// returns this set.
		/// </summary>
		ParameterSet Params;

		Parameter ReGe;
		Parameter Qm;
		Parameter Alpha_m;
		Parameter RmGm;

		Parameter Qn;
		Parameter Alpha_n;
		Parameter RnGn;

		public QRQR_B()
		{
			Params = new ParameterSet();

			// Names and units follow the setting read now, so name lookups such as "Rm" or "Gm" in
			// EstimateParameters depend on the same setting.
			if (Doc.Settings.ResOhms)
			{
				ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
			}
			else
			{
				ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };
			}

			if (Doc.Settings.ResOhms)
			{
				RmGm = new Parameter("Rm", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
			}
			else
			{
				RmGm = new Parameter("Gm", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };
			}

			Qm = new Parameter("Qm", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
			Alpha_m = new Parameter("αm", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

			if (Doc.Settings.ResOhms)
			{
				RnGn = new Parameter("Rn", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
			}
			else
			{
				RnGn = new Parameter("Gn", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };
			}

			Qn = new Parameter("Qn", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
			Alpha_n = new Parameter("αn", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

			Params.Add(ReGe);
			Params.Add(RmGm); 
			Params.Add(Qm);
			Params.Add(Alpha_m);
			Params.Add(RnGn);
			Params.Add(Qn);
			Params.Add(Alpha_n);
		}


		public override ParameterSet Parameters
		{
			get { return Params; }
		}


		public override Complex CalcAt(double f)
		{
			double omega = Omega(f);

			// Cm parallel with Rm
			Complex Rm = Model.Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
			Complex Cpem = Model.CPE(omega, Qm.Value, Alpha_m.Value);

			// Cn parallel with Rn
			Complex Rn = Model.Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
			Complex Cpen = Model.CPE(omega, Qn.Value, Alpha_n.Value);

			Complex Re = Model.Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

			// Each block is the parallel combination Z·R/(Z+R); the two blocks and Re then add in
			// series.
			Complex ImpedanceCm = Cpem * Rm / (Cpem + Rm);
			Complex ImpedanceCn = Cpen * Rn / (Cpen + Rn);
			Complex TotalImpedance = Re + ImpedanceCm + ImpedanceCn;

			return TotalImpedance;
		}


		/// <summary>
		/// Fixed starting values for all parameters, with limits.
		/// </summary>
		public override bool EstimateParameters(List<TPDataPoint> steps)
		{
			// Keep these in Q, because the Q looks nice and the boundaries look right.
			const double qm = 29.76e-9;
			const double alpha = 0.934;
			Parameters["Qm"].Value = qm;
			Parameters["αm"].Value = alpha;
			Parameters["Qn"].Value = 252.79e-9;
			Parameters["αn"].Value = 0.932;

			// Written as ohms; in conductance mode the reciprocals are stored, e.g. Re 445 Ω
			// becomes Ge ≈ 2.247e-3 S.
			double rm = 205450;
			double rn = 34255140;
			double Re = 445;


			if (Doc.Settings.ResOhms)
			{
				Parameters["Rm"].Value = rm;
				Parameters["Rn"].Value = rn;
				Parameters["Re"].Value = Re;
			}
			else
			{
				Parameters["Gm"].Value = 1 / rm;
				Parameters["Gn"].Value = 1 / rn;
				Parameters["Ge"].Value = 1 / Re;
			}

			// Limits are set after the values: resistances and Q at least 0, each α between 0 and
			// 1.
			RmGm.LimitMin(0);
			RnGn.LimitMin(0);
			Qm.LimitMin(0);
			Alpha_m.Limit(0, 1);
			Qn.LimitMin(0);
			Alpha_n.Limit(0, 1);
			if (Doc.Settings.RsFixed0)
			{
				// A fixed zero series resistance is locked as 0 Ω, or as infinite conductance,
				// whose reciprocal in CalcAt is 0.
				ReGe.Lock(Doc.Settings.ResOhms ? 0 : Double.PositiveInfinity);
			}
			else
			{
				ReGe.LimitMin(0);
			}

			// Always true, since no data is used.
			return true;
		}
	}
}
