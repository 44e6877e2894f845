/*
 * An equivalent-circuit model whose impedance is a series resistance, a series capacitor Cs, and
 * two stages in series, each a resistor in parallel with a constant-phase element.
 * Doc.Settings.ResOhms picks whether each resistance is stored as ohms (Re, Rm, Rn) or as siemens
 * (Ge, Gm, Gn). CalcAt inverts the conductances back to ohms. EstimateParameters seeds every value
 * from three chosen measured points and then sets the fit limits.
 */
using System.Collections.Generic;

using MPFitLib;

namespace lanleRa.Model.Circuit
{
    public class CQRQR : Model
    {
        //
        // Setup
        //
        private ParameterSet Params;
        /// <summary>
        /// The unit choice here also fixes the names looked up by EstimateParameters, such as "Rm"
        /// or "Gm". CalcAt reads ResOhms again, so both must see the same setting the constructor
        /// used.
        /// </summary>
        private Parameter ReGe;
        private Parameter Cs;
        private Parameter Qm;
        private Parameter Alpha_m;
        private Parameter RmGm;
        private Parameter Qn;
        private Parameter Alpha_n;
        private Parameter RnGn;

        public override ParameterSet Parameters { get { return Params; } }
        
        public CQRQR()
        {
            // Configure units according to prefs ("true" means use Ohms, "false" means use Siemens)
            Params = new ParameterSet();
            if (Doc.Settings.ResOhms)
            {
                ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            }
            else
            {
                ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };
            }

            Cs = new Parameter("Cs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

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

            // This order is the order of the parameters in the set.
            Params.Add(ReGe);
            Params.Add(Cs);
            Params.Add(RmGm);
            Params.Add(Qm);
            Params.Add(Alpha_m);
            Params.Add(RnGn);
            Params.Add(Qn);
            Params.Add(Alpha_n);
        }

        //
        // Calculations
        //
        public override Complex CalcAt(double f)
        {
            // Z = R_e + Z_Cs + (R_m ∥ Q_m) + (R_n ∥ Q_n). In siemens mode each resistance is 1/G,
            // so G = 0.01 S acts as 100 Ω.
            double w = Omega(f);

            Complex elt = Capacitor(w, Cs.Value);
            Complex elt2 = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
            Complex elt3 = CPE(w, Qm.Value, Alpha_m.Value);
            Complex elt4 = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
            Complex elt5 = CPE(w, Qn.Value, Alpha_n.Value);
            Complex elt6 = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            // A parallel pair is product over sum, so two equal impedances Z combine to Z*Z/(2Z) =
            // Z/2.
            Complex Zmix = (elt3 * elt2) / (elt3 + elt2);
            Complex Zmix2 = (elt5 * elt4) / (elt5 + elt4);

            Complex Z = elt6 + elt + Zmix + Zmix2;
            return Z;
        }

        //
        // Estimators
        //
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            // In one pass over points that have a measurement, it picks the lowest-frequency
            // point, the highest-frequency point and the point with the lowest phase. Points
            // without a measurement are skipped, so it returns false when none has data.
            if (steps.Count == 0)
            {
                return false;
            }
            TPDataPoint fMin = null;
            TPDataPoint fMax = null;
            TPDataPoint peak = null;
            bool isFirst = true;
            foreach (TPDataPoint p in steps)
            {
                if (p.Measured != null)
                {
                    if (isFirst || p.F < fMin.F)
                    {
                        fMin = p;
                    }
                    if (isFirst || p.F > fMax.F)
                    {
                        fMax = p;
                    }
                    double ph = p.Measured.PhaseRad;
                    if (isFirst || ph < peak.Measured.PhaseRad)
                    {
                        peak = p;
                    }
                    isFirst = false;
                }
            }

            if (fMin == null || fMax == null || peak == null)
            {
                return false;
            }


            double Zlow = fMin.Measured.Z;
            double Zhigh = fMax.Measured.Z;
            double F = peak.F;
            Complex Z = peak.Measured;
            double wlow = Omega(fMin.F);
            double whigh = Omega(fMax.F);
            // c_s is the Cs estimate taken from the low-frequency magnitude, and q_m seeds Qm from
            // the high-frequency magnitude.
            double c_s = 1 / (Zlow * wlow);
            // For example, |Z| = 1000 Ω at w = 1000 rad/s gives 1/(1000*1000) = 1e-6. The same
            // formula gives c_s from the low-frequency point.
            double q_m = 1 / (Zhigh * whigh);
            double a_m = 1;

            double w = Omega(F);
            Complex C = Capacitor(w, c_s);
            Complex Q = CPE(w, q_m, a_m);
            // The seeded capacitor impedance is removed from the measurement at the phase peak.
            // The rest is treated as R ∥ Q, and Zpeak = QR/(Q+R) is solved for R = Q*Zpeak/(Q -
            // Zpeak), whose magnitude seeds R_m.
            Complex Zpeak = Z - C;
            Complex Zmix = (Q * Zpeak) / (Q - Zpeak);
            double Zpeak2 = Zmix.Z;

            // Rs is 0 when the series resistance is fixed at zero, and otherwise the configured
            // starting value.
            double Rs = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;
            double R_m = Zpeak2;
            // The second stage gets fixed multiples of the first: R_n = 2*R_m and q_n = 30*q_m,
            // with both exponents starting at 1.
            double R_n = Zpeak2 * 2;

            double q_n = q_m * 30;
            double a_n = 1;

            Parameters["Cs"].Value = c_s;
            Parameters["Qm"].Value = q_m;
            Parameters["αm"].Value = a_m;
            Parameters["Qn"].Value = q_n;
            Parameters["αn"].Value = a_n;

            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R_m;
                Parameters["Rn"].Value = R_n;
                Parameters["Re"].Value = Rs;
            }
            else
            {
                Parameters["Gm"].Value = 1 / R_m;
                Parameters["Gn"].Value = 1 / R_n;
                // In siemens mode Rs = 0 gives Ge = infinity, which the check below turns into a
                // lock.
                Parameters["Ge"].Value = 1 / Rs;
            }

            // Limit and LimitMin also clear Locked, so a parameter locked by an earlier call is
            // free again here. Both exponents are bounded to [0, 1].
            Cs.LimitMin(0);
            RmGm.LimitMin(0);
            RnGn.LimitMin(0);
            Qm.LimitMin(0);
            Alpha_m.Limit(0, 1);
            Qn.LimitMin(0);
            Alpha_n.Limit(0, 1);

            // Re estimation must go after RmGm estimates, so that we know what resulting gross resistance will be to compare it with.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
            {
                // Both 0 Ω and infinite siemens mean no series resistance. A locked parameter's
                // value becomes both fit limits, so the fitter cannot move it.
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            }
            else
            {
                // Otherwise the series term only gets a lower bound of 0 and can grow freely.
                ReGe.LimitMin(0);
            }

            return true;
        }
    }
}
