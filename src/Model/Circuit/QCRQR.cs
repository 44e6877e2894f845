/*
 * Models a series resistance, or conductance, and a series constant phase element, followed by a
 * resistor in parallel with a capacitor and a resistor in parallel with a second constant phase
 * element. The constructor builds eight parameters in ohms or siemens depending on
 * Doc.Settings.ResOhms. CalcAt adds the series terms to the two parallel combinations.
 * EstimateParameters picks the lowest-frequency, highest-frequency and lowest-phase readings as
 * CQR does, solves the first parallel stage at the lowest-phase point, and derives the second
 * stage from the first.
 */
using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
    /// <summary>
    /// Series resistance and CPE in series with a parallel R-C circuit and a parallel R-CPE circuit.
    /// </summary>
    public class QCRQR : Model
    {
        private ParameterSet Params;
        private Parameter ReGe;
        private Parameter Qs;
        private Parameter Alpha_s;
        private Parameter RmGm;
        private Parameter Cm;
        private Parameter RnGn;
        private Parameter Qn;
        private Parameter Alpha_n;

        public override ParameterSet Parameters { get { return Params; } }

        public QCRQR()
        {
            Params = new ParameterSet();

            if (Doc.Settings.ResOhms)
                ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            else
                ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };

            Qs = new Parameter("Qs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_s = new Parameter("αs", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

            if (Doc.Settings.ResOhms)
                RmGm = new Parameter("Rm", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RmGm = new Parameter("Gm", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Cm = new Parameter("Cm", "F", "F2", true) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            if (Doc.Settings.ResOhms)
                RnGn = new Parameter("Rn", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RnGn = new Parameter("Gn", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Qn = new Parameter("Qn", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_n = new Parameter("αn", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

            // EstimateParameters looks parameters up by these names, so a rename must be made in
            // both places.
            Params.Add(ReGe);
            Params.Add(Qs);
            Params.Add(Alpha_s);
            Params.Add(RmGm);
            Params.Add(Cm);
            Params.Add(RnGn);
            Params.Add(Qn);
            Params.Add(Alpha_n);
        }

        /// <summary>
        /// Impedance: Re in series with CPE Qs, plus Rm in parallel with Cm, plus Rn in parallel
        /// with CPE Qn.
        /// </summary>
        public override Complex CalcAt(double f)
        {
            double w = Omega(f);
            Complex Zqs = CPE(w, Qs.Value, Alpha_s.Value);
            // Each conductance is turned into a resistance with 1/value when ResOhms is off.
            Complex Zm = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
            Complex Zcm = Capacitor(w, Cm.Value);
            Complex Zn = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
            Complex Zqn = CPE(w, Qn.Value, Alpha_n.Value);
            Complex Ze = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            // Each pair is combined as product over sum; the two results are in series with each
            // other and with Ze and Zqs.
            Complex Zmix = (Zcm * Zm) / (Zcm + Zm);
            Complex Zmix2 = (Zqn * Zn) / (Zqn + Zn);

            return Ze + Zqs + Zmix + Zmix2;
        }

        /// <summary>
        /// Same point selection as the other models: Qs from the lowest frequency, Cm from the
        /// highest, Rm from the point of lowest phase; the second stage is seeded from the first.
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

            // The picks stay null only when no point in the sweep was measured.
            if (fMin == null || fMax == null || peak == null)
                return false;

            // Uses the ideal-capacitor formula 1/(|Z|ω) on the lowest-frequency reading; for
            // example |Z| = 1591.5 Ω at 100 Hz gives q_s ≈ 1e-6.
            double q_s = 1 / (fMin.Measured.Z * Omega(fMin.F));
            // An exponent of 0.92 gives the series element a phase of 0.92 × 90° = 82.8° at every
            // frequency.
            double a_s = 0.92;
            // Treats the highest-frequency reading as the capacitor alone, |Z| = 1/(ωC).
            double c_m = 1 / (fMax.Measured.Z * Omega(fMax.F));

            double w = Omega(peak.F);
            Complex Q = CPE(w, q_s, a_s);
            Complex C = Capacitor(w, c_m);
            // Removes the series CPE, then takes the capacitor out of parallel with the remainder.
            Complex Zpeak = peak.Measured - Q;
            // From Zpeak = C·R/(C+R), solving for R gives R = C·Zpeak/(C − Zpeak).
            Complex Zmix = (C * Zpeak) / (C - Zpeak);

            // Only the magnitude of the solved value is kept as Rm.
            double R_m = Zmix.Z;
            double Rs = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;
            // The second stage starts at twice the resistance and thirty times the capacitance of
            // the first, as in QCRCR.
            double R_n = R_m * 2;
            // For example, Rm = 2 kΩ and Cm = 10 nF give Rn = 4 kΩ and Qn = 300 nF; with αn = 1,
            // Qn starts as an ideal capacitor.
            double q_n = c_m * 30;
            double a_n = 1;

            Parameters["Qs"].Value = q_s;
            Parameters["αs"].Value = a_s;
            Parameters["Cm"].Value = c_m;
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
                // When Rs is 0, 1/Rs is positive infinity, which the check below turns into a
                // lock.
                Parameters["Ge"].Value = 1 / Rs;
            }

            // Limits are applied after the values are set; both exponents are held between 0 and
            // 1.
            Qs.LimitMin(0);
            Alpha_s.Limit(0, 1);
            RmGm.LimitMin(0);
            Cm.LimitMin(0);
            RnGn.LimitMin(0);
            Qn.LimitMin(0);
            Alpha_n.Limit(0, 1);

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
