/*
 * Three equivalent-circuit models of a measured impedance spectrum, each a Model whose impedance
 * at a frequency is a series sum of a series resistance, a series capacitor or constant phase
 * element, and one or two resistor-parallel branches. Each constructor builds its ParameterSet,
 * naming resistances Re, Rm, Rn in ohms or conductances Ge, Gm, Gn in siemens according to
 * Doc.Settings.ResOhms. EstimateParameters reads the lowest-frequency, highest-frequency and
 * lowest-phase measured points to seed those parameters and set their bounds. CalcAt evaluates the
 * circuit from the current values, turning conductances back into resistances under the same
 * setting.
 */
using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
    /// <summary>
    /// Re, a constant phase element (Qs, αs), Rm parallel Cm, and Rn parallel Cn, all in series.
    /// </summary>
    public class QCRCR : Model
    {
        /// <summary>
        /// Backing store returned by Parameters; it is filled once in the constructor.
        /// </summary>
        ParameterSet Params;

        //order of parameters here is important. 
        Parameter ReGe;

        Parameter Qs;
        Parameter Alpha;
        Parameter Cm;
        Parameter RmGm;

        Parameter Cn;
        Parameter RnGn;

        public override ParameterSet Parameters { get { return Params; } }

        /// <summary>
        /// Only one naming exists per instance. EstimateParameters looks parameters up by name and
        /// CalcAt inverts conductances, so both must see the same ResOhms value as this
        /// constructor. The series resistance, Qs and αs are hidden by default, while the branch
        /// resistances and capacitances are shown.
        /// </summary>
        public QCRCR()
        {
            Params = new ParameterSet(); //create a new set of parameters

            //now create the parameters.
            if (Doc.Settings.ResOhms)
                ReGe = new Parameter("Re", "Ω", "F0", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            else
                ReGe = new Parameter("Ge", "S", "F2", showByDefault: false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };

            Qs = new Parameter("Qs", "F", "F2", showByDefault: false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha = new Parameter("αs", "", "F3", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };
            if (Doc.Settings.ResOhms)
                RmGm = new Parameter("Rm", "Ω", "F2", showByDefault: true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RmGm = new Parameter("Gm", "S", "F3", showByDefault: true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Cm = new Parameter("Cm", "F", "F2", showByDefault: true) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            if (Doc.Settings.ResOhms)
                RnGn = new Parameter("Rn", "Ω", "F2", showByDefault: true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RnGn = new Parameter("Gn", "S", "F3", showByDefault: true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Cn = new Parameter("Cn", "F", "F2", showByDefault: true) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            //now add them in the right order.
            Params.Add(ReGe);
            // The int indexer of ParameterSet reads by this position, so Re or Ge is index 0 and
            // Cn is the last.
            Params.Add(Qs);
            Params.Add(Alpha);
            Params.Add(RmGm);
            Params.Add(Cm);
            Params.Add(RnGn);
            Params.Add(Cn);
        }

        /// <summary>
        /// Seeds starting values from three measured points: the series element from the
        /// low-frequency magnitude, Cm from the high-frequency magnitude, and Rm from the point of
        /// lowest phase. It returns false, leaving the values untouched, when the list is empty or
        /// no point has a measurement. Otherwise it sets values, bounds and the series-resistance
        /// lock, and returns true.
        /// </summary>
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            if (steps.Count == 0)
                return false;

            TPDataPoint lf = null;
            TPDataPoint hf = null;
            TPDataPoint mid = null;

            bool first = true;
            foreach (TPDataPoint m in steps)
            {
                if (m.Measured == null)
                    continue;
                // The first usable point seeds all three picks, and the strict comparisons keep
                // the earliest point on ties.
                if (first || m.F < lf.F)
                    lf = m;
                if (first || m.F > hf.F)
                    hf = m;
                double phase = m.Measured.PhaseRad;
                // mid ends as the point with the lowest phase in radians.
                if (first || phase < mid.Measured.PhaseRad)
                    mid = m;
                first = false;
            }

            if (lf == null || hf == null || mid == null)
                return false;

            double rLowF = lf.Measured.Z;
            double rHighF = hf.Measured.Z;
            double fMid = mid.F;
            Complex zMid = mid.Measured;

            double omLowF = Omega(lf.F);
            double omHighF = Omega(hf.F);

            // Treats the low-frequency magnitude as the reactance 1/(ωQ) alone: |Z| = 1e5 at ω =
            // 10 gives Qs = 1e-6.
            double Qms = 1.0 / (rLowF * omLowF);
            double Alp1 = 0.92;
            // Cm is estimated the same way from the high-frequency magnitude.
            double C1 = 1.0 / (rHighF * omHighF);

            double oMid = Omega(fMid);

            Complex Zcpe = Model.CPE(oMid, Qms, Alp1);
            Complex Zcap = Model.Capacitor(oMid, C1);

            // Removes the series element from the mid-point impedance, then solves Zbg = Zcap
            // parallel Zlin for Zlin. Since 1/Zlin = 1/Zbg - 1/Zcap, this rearranges to the next
            // line, and its magnitude becomes Rm.
            Complex Zbg = zMid - Zcpe;
            Complex Zlin = Zcap * Zbg / (Zcap - Zbg);

            double R1 = Zlin.Z;
            double R0 = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;
            // The second branch is seeded from the first, so its time constant Rn·Cn starts at 2 ×
            // 30 = 60 times Rm·Cm.
            double R2 = R1 * 2.0;
            double C2 = C1 * 30;

            //set the parameters
            Parameters["Qs"].Value = Qms;
            Parameters["Cm"].Value = C1;
            Parameters["Cn"].Value = C2;
            Parameters["αs"].Value = Alp1;

            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R1;
                Parameters["Rn"].Value = R2;
                Parameters["Re"].Value = R0;
            }
            else
            {
                Parameters["Gm"].Value = 1.0/R1;
                Parameters["Gn"].Value = 1.0 / R2;
                // In conductance mode a series resistance of 0 gives Ge = 1.0 / 0 = +infinity,
                // which the check below then locks.
                Parameters["Ge"].Value = 1.0 / R0;
            }

            Qs.LimitMin(0);
            Alpha.Limit(0, 1);
            RmGm.LimitMin(0);
            RnGn.LimitMin(0);
            Cm.LimitMin(0);
            Cn.LimitMin(0);

            // Zero ohms and infinite siemens both make Ze zero in CalcAt, so either lock removes
            // the series resistance. An infinite Ge is locked even without RsFixed0; otherwise the
            // value only gets a lower bound of zero.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            else
                ReGe.LimitMin(0);

            return true;
        }

        /// <summary>
        /// Z = Ze + Zqs + (Zcm·Zm)/(Zcm+Zm) + (Zcn·Zn)/(Zcn+Zn), with each parallel pair combined
        /// as product over sum. Conductances are inverted first, so Ge = +infinity yields a zero
        /// series resistor.
        /// </summary>
        public override Complex CalcAt(double f)
        {
            double omega = Omega(f);
            Complex Zqs = CPE(omega, Qs.Value, Alpha.Value);
            Complex Zm = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1.0 / RmGm.Value);
            Complex Zcm = Capacitor(omega, Cm.Value);
            Complex Zn = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1.0 / RnGn.Value);
            Complex Zcn = Capacitor(omega, Cn.Value);
            Complex Ze = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1.0 / ReGe.Value);


            Complex Zcap = (Zcm * Zm) / (Zcm + Zm);
            Complex ZcapN = (Zcn * Zn) / (Zcn + Zn);
            Complex Z = Ze + Zqs + Zcap + ZcapN;
            
            return Z;  
        }
    }

    /// <summary>
    /// Re, a constant phase element (Qs, αs), and Rm parallel a second constant phase element (Qm,
    /// αm), all in series.
    /// </summary>
    public class QQR : Model
    {
        ParameterSet Params;

        //order of parameters here is important. 
        Parameter ReGe;

        Parameter Qs;
        Parameter Alpha_s;

        Parameter Qm;
        Parameter Alpha_m;

        Parameter RmGm;

        public override ParameterSet Parameters { get { return Params; } }

        /// <summary>
        /// Of these parameters only Rm or Gm is shown by default.
        /// </summary>
        public QQR()
        {
            Params = new ParameterSet(); //create a new set of parameters

            //now create the parameters.
            if (Doc.Settings.ResOhms)
                ReGe = new Parameter("Re", "Ω", "F0", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            else
                ReGe = new Parameter("Ge", "S", "F2", showByDefault: false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };

            Qs = new Parameter("Qs", "F", "F2", showByDefault: false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_s = new Parameter("αs", "", "F3", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = -2 , WhichAxis = Displayable.Axis.Right};

            if (Doc.Settings.ResOhms)
                RmGm = new Parameter("Rm", "Ω", "F2", showByDefault: true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RmGm = new Parameter("Gm", "S", "F3", showByDefault: true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Qm = new Parameter("Qm", "F", "F2", showByDefault: false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha_m = new Parameter("αm", "", "F3", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

            //now add them in the right order.
            Params.Add(ReGe);
            Params.Add(Qs);
            Params.Add(Alpha_s);
            Params.Add(RmGm);
            Params.Add(Qm);  
            Params.Add(Alpha_m);
        }
        



        /// <summary>
        /// Uses the same point selection as QCRCR. The parallel element is a constant phase element
        /// started at α = 1, at which it conventionally acts as an ideal capacitor, so Qm is seeded
        /// like a capacitance from the high-frequency magnitude.
        /// </summary>
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            if (steps.Count == 0)
                return false;

            TPDataPoint lf = null;
            TPDataPoint hf = null;
            TPDataPoint mid = null;

            bool first = true;
            foreach (TPDataPoint m in steps)
            {
                if (m.Measured == null)
                    continue;
                if (first || m.F < lf.F)
                    lf = m;
                if (first || m.F > hf.F)
                    hf = m;
                double phase = m.Measured.PhaseRad;
                if (first || phase < mid.Measured.PhaseRad)
                    mid = m;
                first = false;
            }

            if (lf == null || hf == null || mid == null)
                return false;

            double rLowF = lf.Measured.Z;
            double rHighF = hf.Measured.Z;
            double fMid = mid.F;
            Complex zMid = mid.Measured;

            double omLowF = Omega(lf.F);
            double omHighF = Omega(hf.F);

            double Qms = 1.0 / (rLowF * omLowF);
            double Alp1 = 0.92;

            double Qmm = 1.0 / (rHighF * omHighF);
            double Alp2 = 1;

            double oMid = Omega(fMid);

            Complex Zcpe1 = Model.CPE(oMid, Qms, Alp1);
            Complex Zcpe2 = Model.CPE(oMid, Qmm, Alp2);

            Complex Zbg = zMid - Zcpe1;
            // This is the same parallel solve as in QCRCR, with the second constant phase element
            // in place of the capacitor: 1/Zlin = 1/Zbg - 1/Zcpe2.
            Complex Zlin = Zcpe2 * Zbg / (Zcpe2 - Zbg);

            double R1 = Zlin.Z;
            double R0 = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;

            //set the parameters
            Parameters["Qs"].Value = Qms;
            Parameters["αs"].Value = Alp1;
            Parameters["Qm"].Value = Qmm;
            Parameters["αm"].Value = Alp2;

            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R1;
                Parameters["Re"].Value = R0;
            }
            else
            {
                Parameters["Gm"].Value = 1.0 / R1;
                // Here too R0 = 0 gives Ge = +infinity, which the check below locks.
                Parameters["Ge"].Value = 1.0 / R0;
            }

            Qs.LimitMin(0);
            Alpha_s.Limit(0, 1);
            RmGm.LimitMin(0);
            Qm.LimitMin(0);
            Alpha_m.Limit(0, 1);

            // Same series-resistance lock rule as in QCRCR.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            else
                ReGe.LimitMin(0);

            return true;
        }

        /// <summary>
        /// Z = Ze + Zqs + (Zqm·Zm)/(Zqm+Zm), with conductances inverted before use.
        /// </summary>
        public override Complex CalcAt(double f)
        {
            double omega = Omega(f);
            Complex Zqs = CPE(omega, Qs.Value, Alpha_s.Value);
            Complex Zqm = CPE(omega, Qm.Value, Alpha_m.Value);
            Complex Zm = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1.0 / RmGm.Value);
            Complex Ze = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1.0 / ReGe.Value);


            Complex Zcpe = (Zqm * Zm) / (Zqm + Zm);
            
            Complex Z = Ze + Zqs + Zcpe;
            
            return Z;  
        }
    }

    /// <summary>
    /// Re, a series capacitor Cs, and Rm parallel Cm, all in series.
    /// </summary>
    public class CCR : Model
    {
        ParameterSet Params;

        //order of parameters here is important. 
        Parameter ReGe;

        Parameter Cs;

        Parameter RmGm;
        Parameter Cm;

        public override ParameterSet Parameters { get { return Params; } }

        public CCR()
        {
            Params = new ParameterSet(); //create a new set of parameters

            //now create the parameters.
            if (Doc.Settings.ResOhms)
            {
                ReGe = new Parameter("Re", "Ω", "F0", showByDefault: false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
                // Unlike the other two models, this one locks the series resistance at
                // construction when RsFixed0 is set, before any estimate; EstimateParameters
                // applies the same lock again.
                if (Doc.Settings.RsFixed0)
                    ReGe.Lock(0);
            }
            else
            {
                ReGe = new Parameter("Ge", "S", "F2", showByDefault: false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left  };
                // In conductance mode, no series resistance is Ge = +infinity, matching the lock
                // at 0 ohms.
                if (Doc.Settings.RsFixed0)
                    ReGe.Lock(double.PositiveInfinity);
            }

            Cs = new Parameter("Cs", "F", "F2", showByDefault: false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            if (Doc.Settings.ResOhms)
                RmGm = new Parameter("Rm", "Ω", "F2", showByDefault: true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            else
                RmGm = new Parameter("Gm", "S", "F3", showByDefault: true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };

            Cm = new Parameter("Cm", "F", "F2", showByDefault: true) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            //now add them in the right order.
            Params.Add(ReGe);
            Params.Add(Cs);
            Params.Add(RmGm);
            Params.Add(Cm);
        }

        

        /// <summary>
        /// Uses the same point selection as the other models, with both the series and parallel
        /// elements seeded as ideal capacitors.
        /// </summary>
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            if (steps.Count == 0)
                return false;

            TPDataPoint lf = null;
            TPDataPoint hf = null;
            TPDataPoint mid = null;

            bool first = true;
            foreach (TPDataPoint m in steps)
            {
                if (m.Measured == null)
                    continue;
                if (first || m.F < lf.F)
                    lf = m;
                if (first || m.F > hf.F)
                    hf = m;
                double phase = m.Measured.PhaseRad;
                if (first || phase < mid.Measured.PhaseRad)
                    mid = m;
                first = false;
            }

            if (lf == null || hf == null || mid == null)
                return false;

            double rLowF = lf.Measured.Z;
            double rHighF = hf.Measured.Z;
            double fMid = mid.F;
            Complex zMid = mid.Measured;

            double omLowF = Omega(lf.F);
            double omHighF = Omega(hf.F);

            // For |Z| = 2e4 at ω = 50, Cs = 1/(2e4·50) = 1e-6; Cm is found the same way at the
            // highest frequency.
            double Cms = 1.0 / (rLowF * omLowF);
            double Cmm = 1.0 / (rHighF * omHighF);
            

            double oMid = Omega(fMid);

            Complex Zcap1 = Model.Capacitor(oMid, Cms);
            Complex Zcap2 = Model.Capacitor(oMid, Cmm);

            Complex Zbg = zMid - Zcap1;
            // Solves Zbg = Zcap2 parallel Zlin for the resistance, as in QCRCR; its magnitude
            // becomes Rm.
            Complex Zlin = Zcap2 * Zbg / (Zcap2 - Zbg);

            double R1 = Zlin.Z;
            double R0 = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;
            
            
            //set the parameters
            Parameters["Cs"].Value = Cms;
            Parameters["Cm"].Value = Cmm;
        
            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = R1;
                Parameters["Re"].Value = R0;
            }
            else
            {
                Parameters["Gm"].Value = 1.0 / R1;
                // R0 = 0 makes Ge infinite, and the check below then locks it.
                Parameters["Ge"].Value = 1.0 / R0;
            }

            Cs.LimitMin(0);
            RmGm.LimitMin(0);
            Cm.LimitMin(0);
            
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            else
                ReGe.LimitMin(0);

            return true;
        }

        /// <summary>
        /// Z = Ze + Zcs + (Zcm·Zm)/(Zcm+Zm), with conductances inverted before use.
        /// </summary>
        public override Complex CalcAt(double f)
        {
            double omega = Omega(f);
            Complex Zcm = Capacitor(omega, Cm.Value);
            Complex Zcs = Capacitor(omega, Cs.Value);
            Complex Zm = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1.0 / RmGm.Value);
            Complex Ze = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1.0 / ReGe.Value);


            Complex Zcap = (Zcm * Zm) / (Zcm + Zm);
            
            Complex Z = Ze + Zcs + Zcap;
            
            return Z;  
        }
    }
}
