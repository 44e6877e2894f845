/*
 * Models a circuit impedance: a series resistance or conductance, a constant-phase element, and a
 * capacitor in parallel with a second resistance or conductance. Doc.Settings.ResOhms picks ohm or
 * siemens parameters when the model is built, and it is read again in CalcAt and
 * EstimateParameters. The setting must be the same at all three times, or the names looked up
 * ("Rm"/"Gm", "Re"/"Ge") and the inversions will not match the parameters that were created.
 * EstimateParameters fills all five values from measured points and then applies limits or locks.
 */
using System.Collections.Generic;


namespace lanleRa.Model.Circuit
{
    public class QCR : Model
    {
        private ParameterSet Params;
        private Parameter ReGe;
        private Parameter Qs;
        private Parameter Alpha;
        private Parameter Cm;
        private Parameter RmGm;

        public override ParameterSet Parameters
        {
            get { return Params; }
        }

        public QCR()
            : base()
        {
            Params = new ParameterSet();

            if (Doc.Settings.ResOhms)
            {
                ReGe = new Parameter("Re", "Ω", "F0", false) { StoredToTablePower = 0, StoredToLinGraphPower = 0, WhichAxis = Displayable.Axis.Right };
            }
            else
            {
                ReGe = new Parameter("Ge", "S", "F2", false) { StoredToTablePower = -3, StoredToLinGraphPower = -3, WhichAxis = Displayable.Axis.Left };
            }
            
            Qs = new Parameter("Qs", "F", "F2", false) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };
            Alpha = new Parameter("αs", "", "F3", false) { StoredToTablePower = 0, StoredToLinGraphPower = -2, WhichAxis = Displayable.Axis.Right };

            if (Doc.Settings.ResOhms)
            {
                RmGm = new Parameter("Rm", "Ω", "F2", true) { StoredToTablePower = 3, StoredToLinGraphPower = 3, WhichAxis = Displayable.Axis.Left };
            }
            else
            {
                RmGm = new Parameter("Gm", "S", "F3", true) { StoredToTablePower = -6, StoredToLinGraphPower = -6, WhichAxis = Displayable.Axis.Left };
            }

            Cm = new Parameter("Cm", "F", "F2", true) { StoredToTablePower = -9, StoredToLinGraphPower = -9, WhichAxis = Displayable.Axis.Right };

            Params.Add(ReGe);
            Params.Add(Qs);
            Params.Add(Alpha);
            Params.Add(RmGm);
            Params.Add(Cm);
        }

        public override Complex CalcAt(double f)
        {
            // Conductances are inverted to resistances, and Z = ReGe + CPE + (Cm parallel to
            // RmGm). For example, Z1 = -j1000 and Z3 = 1000 give Z5 = -j1e6/(1000 - j1000) = 500 -
            // j500.
            double W = Model.Omega(f);

            //Cm
            Complex Z1 = Model.Capacitor(W, Cm.Value);

            //CPE
            Complex Z2 = Model.CPE(W, Qs.Value, Alpha.Value);

            //RmGm
            Complex Z3 = Model.Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);

            //ReGe
            Complex Z4 = Model.Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            //Cm parallel to RmGm
            Complex Z5 = Z1 * Z3 / (Z1 + Z3);

            //ReGe, CPE and (Cm parallel to RmGm) in series
            Complex Z6 = Z4 + Z2 + Z5;

            return Z6;
        }

        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            // Returns false on an empty list and leaves every parameter unchanged.
            if (steps.Count == 0)
                return false;

            TPDataPoint min = null, max = null, maxphase = null;

            // The first step that has Measured data seeds min, max and maxphase, and steps without
            // Measured data are skipped.
            bool first = true;
            foreach (TPDataPoint step in steps)
            {
                if (step.Measured != null)
                {
                    // cant use +inf as min because min.f will crash...
                    if (first || step.F < min.F)
                    {
                        min = step;
                    }

                    if (first || step.F > max.F)
                    {
                        max = step;
                    }
                
                    // Despite its name, maxphase keeps the step with the lowest (most negative)
                    // PhaseRad.
                    double phase = step.Measured.PhaseRad;
                    if (first || phase < maxphase.Measured.PhaseRad)
                    {
                        maxphase = step;
                    }
                    first = false;
                }
            }

            // All three stay null only if no step had Measured data.
            if (min == null || max == null || maxphase == null)
                return false;

            double minz = min.Measured.Z;
            double maxz = max.Measured.Z;
            double fmaxphase = maxphase.F;
            Complex maxphasez = maxphase.Measured;

            double wmin = Model.Omega(min.F);
            double wmax = Model.Omega(max.F);

            // Treats |Z| at each frequency extreme as a pure capacitance, so C = 1/(|Z|·ω). For
            // example, |Z| = 1000 at ω = 1000 gives 1e-6.
            double c_0j0 = 1 / (minz*wmin);
            double n_1j = 0.92;
            double c_1j = 1/(maxz*wmax);

            double W = Model.Omega(fmaxphase);
            Complex Z1 = Model.CPE(W, c_0j0, n_1j);
            Complex Z2 = Model.Capacitor(W, c_1j);

            // Subtracts the CPE from the measured impedance to leave the parallel branch Zp, then
            // solves Zp = Z2·R/(Z2 + R) for R = Zp·Z2/(Z2 − Zp). The series resistance is ignored
            // here.
            Complex Z3 = (maxphasez - Z1) * Z2 / (Z2 - (maxphasez - Z1));

            double Rm = Z3.Z;
            double Re = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;

            Parameters["Qs"].Value = c_0j0;
            Parameters["Cm"].Value = c_1j;
            Parameters["αs"].Value = n_1j;

			if (Doc.Settings.ResOhms)
			{
				Parameters["Rm"].Value = Rm;
				Parameters["Re"].Value = Re;
			}
			else
			{
				// When Re is 0, 1/Re gives Ge = +infinity, and the check below handles that case.
				Parameters["Gm"].Value = 1 / Rm;
				Parameters["Ge"].Value = 1 / Re;
			}

            //let's limit them a little
            Qs.LimitMin(0);
            // Bounds are applied after the raw estimates are written, so the values assigned above
            // are the ones being limited.
            Alpha.Limit(0, 1);
            RmGm.LimitMin(0);
            Cm.LimitMin(0);

            // Locking Re at 0 or Ge at +infinity both mean there is no series resistance.
            if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            else
                ReGe.LimitMin(0);

            return true;
        }
    }
}
