/*
 * An equivalent-circuit model like the one with a series capacitor, except that the series element
 * is a constant-phase element Qs with its own exponent αs, giving nine parameters. ResOhms picks
 * ohm or siemens storage for the three resistive terms, and CalcAt inverts siemens back to ohms.
 * EstimateParameters seeds all values from the lowest-frequency, highest-frequency and
 * lowest-phase measured points, then sets limits and decides whether to lock the series
 * resistance.
 */
using System.Collections.Generic;

using MPFitLib;

namespace lanleRa.Model.Circuit
{
    public class QQRQR : Model
    {
        //
        // Setup
        //
        private ParameterSet Params;
        /// <summary>
        /// Named Re in ohms or Ge in siemens depending on ResOhms at construction.
        /// EstimateParameters looks parameters up by these names, so the setting must not differ
        /// between construction and estimation.
        /// </summary>
        private Parameter ReGe;
        private Parameter Qs;
        private Parameter Alpha_s;
        private Parameter Qm;
        private Parameter Alpha_m;
        private Parameter RmGm;
        private Parameter Qn;
        private Parameter Alpha_n;
        private Parameter RnGn;

        public override ParameterSet Parameters { get { return Params; } }

        public QQRQR()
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

            // Qs and αs take the place of a plain series capacitor. With αs = 1 the element acts
            // as a capacitor of value Qs.
            Qs = new Parameter("Qs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_s = new Parameter("αs", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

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
            Params.Add(Qs);
            Params.Add(Alpha_s);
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
            // Z = R_e + Z_Qs + (R_m ∥ Q_m) + (R_n ∥ Q_n). In siemens mode each resistance is
            // formed as 1/G before it is combined.
            double w = Omega(f);

            Complex elt = CPE(w, Qs.Value, Alpha_s.Value);
            Complex elt2 = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
            Complex elt3 = CPE(w, Qm.Value, Alpha_m.Value);
            Complex elt4 = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
            Complex elt5 = CPE(w, Qn.Value, Alpha_n.Value);
            Complex elt6 = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            // A parallel pair is product over sum: (Q*R)/(Q+R).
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
            // Only points with a measurement are considered. The first one initialises all three
            // picks, and later ones replace them on a lower frequency, a higher frequency or a
            // lower phase.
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

            // Reached when every point lacks a measurement, so no estimate is made.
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
            // The series element is seeded as if it were a capacitor at the lowest frequency. For
            // example, |Z| = 2000 Ω at w = 500 rad/s gives 1/(2000*500) = 1e-6.
            double g_s = 1 / (Zlow * wlow);
            // The series exponent starts a little below 1, while the first stage's exponent starts
            // at exactly 1. The limits below keep all exponents in [0, 1].
            double n_s = 0.92;
            double g_m = 1 / (Zhigh * whigh);
            double n_m = 1;

            double w = Omega(F);
            // Both seeded elements are evaluated at the peak frequency, so the series element can
            // be removed from the peak measurement at the same w.
            Complex Qlow = CPE(w, g_s, n_s);
            Complex Qhigh = CPE(w, g_m, n_m);
            Complex Zpeak = Z - Qlow;
            // Solving Zpeak = Q*R/(Q+R) for R gives R = Q*Zpeak/(Q - Zpeak). Its magnitude seeds
            // R_m.
            Complex Zmix = (Qhigh * Zpeak) / (Qhigh - Zpeak);
            double R_m = Zmix.Z;

            // Rs is 0 when the series resistance is fixed at zero, and otherwise the configured
            // starting value.
            double Rs = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;
            // The second stage gets fixed multiples of the first: R_n = 2*R_m and q_n = 30*g_m,
            // with exponent 1.
            double R_n = R_m * 2;
            double q_n = g_m * 30;
            double n_n = 1;

            Parameters["Qs"].Value = g_s;
            Parameters["αs"].Value = n_s;
            Parameters["Qm"].Value = g_m;
            Parameters["αm"].Value = n_m;
            Parameters["Qn"].Value = q_n;
            Parameters["αn"].Value = n_n;

            // The parameter names used here exist only for the matching unit mode, "Rm" in ohms
            // mode and "Gm" in siemens mode.
            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R_m;
                Parameters["Rn"].Value = R_n;
                Parameters["Re"].Value = Rs;
            }
            else
            {
                // Siemens mode stores reciprocals, e.g. R_m = 500 Ω becomes Gm = 0.002 S.
                Parameters["Gm"].Value = 1 / R_m;
                Parameters["Gn"].Value = 1 / R_n;
                // If RsInitialValue is 0, this gives infinity, which the fitter cannot move, so
                // the branch below locks it as it does for RsFixed0.
                Parameters["Ge"].Value = 1 / Rs;
            }

            // Each Limit or LimitMin call also clears Locked, so locks from an earlier estimate
            // are released before the series term is decided below.
            Qs.LimitMin(0);
            Alpha_s.Limit(0, 1);
            RmGm.LimitMin(0);
            RnGn.LimitMin(0);
            Qm.LimitMin(0);
            Alpha_m.Limit(0, 1);
            Qn.LimitMin(0);
            Alpha_n.Limit(0, 1);

            // Re estimation must go after RmGm estimates, so that we know what resulting gross resistance will be to compare it with.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
            {
                // A locked value becomes both fit limits, so 0 Ω or infinite siemens stays fixed,
                // which means no series resistance.
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            }
            else
            {
                // Otherwise the series term is only bounded below by 0.
                ReGe.LimitMin(0);
            }

            // Returns true once every parameter has a value and limits.
            return true;
        }
    }
}
