/*
 * Models impedance as the series sum of a resistance, a capacitor, a resistor–capacitor pair in
 * parallel and a resistor–constant-phase-element pair in parallel. Doc.Settings.ResOhms decides
 * whether resistances are named and stored as ohms or as siemens, and CalcAt inverts siemens back
 * to ohms. EstimateParameters seeds each parameter from the lowest-frequency, highest-frequency
 * and most-negative-phase measured points, then sets fit limits.
 */
using System.Collections.Generic;
using System.Linq;

namespace lanleRa.Model.Circuit
{
	public class CCRQR : Model
	{
		private ParameterSet Params;

		private Parameter ReGe;

		private Parameter Cs;

		private Parameter Cm;

		private Parameter RmGm;

		private Parameter Qn;
		private Parameter Alpha_n;

		private Parameter RnGn;

		public override ParameterSet Parameters { get { return Params; } }

		public CCRQR()
			: base()
		{
			Params = new ParameterSet();
			// EstimateParameters looks parameters up by the names chosen here, so ResOhms must
			// hold the same value when it runs.
			if (Doc.Settings.ResOhms)
				ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
			else
				ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };

			Cs = new Parameter("Cs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

			if (Doc.Settings.ResOhms)
				RmGm = new Parameter("Rm", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
			else
				RmGm = new Parameter("Gm", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

			Cm = new Parameter("Cm", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

			if (Doc.Settings.ResOhms)
				RnGn = new Parameter("Rn", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
			else
				RnGn = new Parameter("Gn", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

			Qn = new Parameter("Qn", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
			Alpha_n = new Parameter("αn", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

			Params.Add(ReGe);
			Params.Add(Cs);
			Params.Add(RmGm);
			Params.Add(Cm);
			Params.Add(RnGn);
			Params.Add(Qn);
			Params.Add(Alpha_n);
		}

		public override Complex CalcAt(double f)
		{

			double omega = Omega(f);

			// Calculate all the component values
			Complex Z_s = Capacitor(omega, Cs.Value);
			// A stored conductance is inverted to ohms; a conductance of 0 gives an infinite
			// resistance.
			Complex R_m = Resistor(Doc.Settings.ResOhms ? RmGm.Value : (1.0 / RmGm.Value));
			Complex C_m = Capacitor(omega, Cm.Value);
			Complex R_n = Resistor(Doc.Settings.ResOhms ? RnGn.Value : (1.0 / RnGn.Value));
			Complex Q_n = CPE(omega, Qn.Value, Alpha_n.Value);
			Complex Re = Resistor(Doc.Settings.ResOhms ? ReGe.Value : (1.0 / ReGe.Value));

			// Product over sum is the parallel combination: two 2 kΩ impedances give 4 MΩ² / 4 kΩ
			// = 1 kΩ.
			Complex Z_1t = (C_m * R_m) / (C_m + R_m); 
			Complex Z_2t = (Q_n * R_n) / (Q_n + R_n);

			Complex z = Re + Z_s + Z_1t + Z_2t;
			return z;
		}
		public override bool EstimateParameters(List<TPDataPoint> steps)
		{
			if (steps.Count == 0)
				return false;

			TPDataPoint lowestFreq = null, highestFreq = null, minPhase = null;
			bool first = true;
			foreach (TPDataPoint p in steps)
			{
				if (p.Measured != null)
				{
					if (first || p.F < lowestFreq.F)
						lowestFreq = p;
					if (first || p.F > highestFreq.F)
						highestFreq = p;
					double phase = p.Measured.PhaseRad;
					if (first || phase < minPhase.Measured.PhaseRad)
						minPhase = p;
					first = false;
				}
			}

			// The three picks are set together on the first measured point, so they are null only
			// when no point has a measurement.
			if (lowestFreq == null || highestFreq == null || minPhase == null)
				return false;

			// resistance graph values
			double Rlow = lowestFreq.Measured.Z;
			double Rhigh = highestFreq.Measured.Z;

			// capacitance graph values
			// peak negative phase
			double peakf = minPhase.F;
			Complex peakZ = minPhase.Measured;

			// Estimate the time constants from the graphs
			double ow1 = Omega(lowestFreq.F);
			double ow2 = Omega(highestFreq.F);
			// Each end-point Z value is treated as one capacitor's reactance, C = 1/(Z·ω): Z =
			// 1000 Ω at ω = 1000 rad/s gives 1 µF; the high end seeds both Cm and Qn.
			double cs = 1.0 / (Rlow * ow1);
			double cm_qn = 1.0 / (Rhigh * ow2);

			double owmin = Omega(peakf);
			Complex Xc1 = Capacitor(owmin, cs);
			Complex Xc3 = Capacitor(owmin, cm_qn);
			// subtract off Xc1 and combine with Xc3
			Complex Z2 = peakZ - Xc1;
			// Z2 is what remains after removing Cs; solving 1/Z2 = 1/Xc3 + 1/Zx gives Zx =
			// Xc3·Z2/(Xc3 − Z2), the element in parallel with the Cm reactance, whose Z seeds Rm
			// and, doubled, Rn.
			Complex Z2par = (Xc3 * Z2) / (Xc3 - Z2);
			double rPar = Z2par.Z;
			double R = (Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue);
			double Z2Mag = 2 * rPar;

			double Qmul = cm_qn * 30;
			double an = 1.0;

			// set values based on above estimation
			Parameters["Cs"].Value = cs;
			Parameters["Cm"].Value = cm_qn;
			Parameters["Qn"].Value = Qmul;
			Parameters["αn"].Value = an;
			if (Doc.Settings.ResOhms)
			{
				Parameters["Rm"].Value = rPar;
				Parameters["Rn"].Value = Z2Mag;
				Parameters["Re"].Value = R;
			}
			else
			{
				Parameters["Gm"].Value = 1.0 / rPar;
				Parameters["Gn"].Value = 1.0 / Z2Mag;
				Parameters["Ge"].Value = 1.0 / R;
			}
			// set limits based on the above estimation
			Cs.LimitMin(0);
			RmGm.LimitMin(0);
			RnGn.LimitMin(0);
			Cm.LimitMin(0);
			Qn.LimitMin(0);
			Alpha_n.Limit(0.0, 1.0);
			// A zero Re becomes an infinite Ge in conductance mode, so an infinite value is locked
			// too; locking at 0 Ω or at infinite siemens both give a zero series resistance in
			// CalcAt.
			if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
				ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
			else
				ReGe.LimitMin(0);
			return true;
		}
	}
}
