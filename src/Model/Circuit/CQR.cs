/*
 * Models a series resistance, or conductance, with a series capacitor and a resistor in parallel
 * with a constant phase element. The constructor builds five parameters, in ohms or siemens
 * depending on Doc.Settings.ResOhms. CalcAt sums the element impedances at a frequency, and
 * EstimateParameters seeds every parameter from three points of a sweep and then sets limits or a
 * lock. CalcAt and EstimateParameters read ResOhms again on each call, so they rely on it being
 * the same as when the parameters were built.
 */
using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
    /// <summary>
    /// Series resistance and capacitor in series with a parallel R-CPE circuit.
    /// </summary>
    public class CQR : Model
    {
        private ParameterSet Params;
        /// <summary>
        /// Holds Re in ohms when ResOhms is set, otherwise Ge in siemens; CalcAt turns a
        /// conductance into a resistance with 1/value.
        /// </summary>
        private Parameter ReGe;
        private Parameter Cs;
        private Parameter RmGm;
        private Parameter Qm;
        private Parameter Alpha_m;

        public override ParameterSet Parameters { get { return Params; } }

        public CQR()
        {
            Params = new ParameterSet();

            if (Doc.Settings.ResOhms)
                ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            else
                ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };

            Cs = new Parameter("Cs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            if (Doc.Settings.ResOhms)
                RmGm = new Parameter("Rm", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RmGm = new Parameter("Gm", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Qm = new Parameter("Qm", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_m = new Parameter("αm", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

            // EstimateParameters looks parameters up by the names given here ("Re" or "Ge", "Cs",
            // "Rm" or "Gm", "Qm", "αm"), so a rename must be made in both places.
            Params.Add(ReGe);
            Params.Add(Cs);
            Params.Add(RmGm);
            Params.Add(Qm);
            Params.Add(Alpha_m);
        }

        /// <summary>
        /// Impedance: Re in series with Cs, plus Rm in parallel with CPE Qm.
        /// </summary>
        public override Complex CalcAt(double f)
        {
            double w = Omega(f);
            Complex Zcs = Capacitor(w, Cs.Value);
            Complex Zqm = CPE(w, Qm.Value, Alpha_m.Value);
            Complex Zm = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
            Complex Ze = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            // Product over sum gives the parallel combination; for example Zm = 1000 Ω and Zqm =
            // 1000j Ω give 1e6j / (1000 + 1000j) = 500 + 500j Ω.
            Complex Zmix = (Zqm * Zm) / (Zqm + Zm);

            return Ze + Zcs + Zmix;
        }

        /// <summary>
        /// Same point selection as the other models: Cs from the lowest frequency, Qm (starting as
        /// an ideal capacitor) from the highest, and Rm from the point of lowest phase.
        /// </summary>
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            // An empty sweep gives nothing to estimate from.
            if (steps.Count == 0)
                return false;

            TPDataPoint fMin = null;
            TPDataPoint fMax = null;
            TPDataPoint peak = null;
            bool isFirst = true;
            foreach (TPDataPoint p in steps)
            {
                // Unmeasured points are skipped, and isFirst stays true until the first measured
                // point, so all three picks start from that point.
                if (p.Measured == null)
                    continue;
                if (isFirst || p.F < fMin.F)
                    fMin = p;
                if (isFirst || p.F > fMax.F)
                    fMax = p;
                double ph = p.Measured.PhaseRad;
                if (isFirst || ph < peak.Measured.PhaseRad)
                    peak = p;
                isFirst = false;
            }

            // The three picks stay null only when no point in the sweep was measured.
            if (fMin == null || fMax == null || peak == null)
                return false;

            // Treats the lowest-frequency reading as a pure capacitor, |Z| = 1/(ωC); for example
            // |Z| = 1591.5 Ω at 100 Hz gives ω ≈ 628.3 and Cs ≈ 1 µF.
            double c_s = 1 / (fMin.Measured.Z * Omega(fMin.F));
            double q_m = 1 / (fMax.Measured.Z * Omega(fMax.F));
            // An exponent of 1 makes the element an ideal capacitor, so q_m starts as the
            // capacitance implied by the highest-frequency reading.
            double a_m = 1;

            // Capacitive impedances have a positive phase here, so the lowest-phase point is the
            // most resistive one.
            double w = Omega(peak.F);
            Complex C = Capacitor(w, c_s);
            Complex Q = CPE(w, q_m, a_m);
            // Removes the series capacitor, then takes the CPE out of parallel with the remainder.
            Complex Zpeak = peak.Measured - C;
            // From Zpeak = Q·R/(Q+R), solving for R gives R = Q·Zpeak/(Q − Zpeak).
            Complex Zmix = (Q * Zpeak) / (Q - Zpeak);

            // Only the magnitude of the solved value is kept as Rm; its phase is dropped.
            double R_m = Zmix.Z;
            // Starts at 0 when the series resistance is fixed at zero, otherwise at the configured
            // initial value.
            double Rs = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;

            Parameters["Cs"].Value = c_s;
            Parameters["Qm"].Value = q_m;
            Parameters["αm"].Value = a_m;

            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R_m;
                Parameters["Re"].Value = Rs;
            }
            else
            {
                Parameters["Gm"].Value = 1 / R_m;
                // When Rs is 0, 1/Rs is positive infinity, which the check below turns into a
                // lock.
                Parameters["Ge"].Value = 1 / Rs;
            }

            // Limits are applied after the values are set.
            Cs.LimitMin(0);
            RmGm.LimitMin(0);
            Qm.LimitMin(0);
            Alpha_m.Limit(0, 1);

            // Locks the series element at 0 Ω or infinite siemens, both meaning no series
            // resistance, when it is fixed at zero or its conductance came out infinite.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            else
                ReGe.LimitMin(0);

            return true;
        }
    }
}
