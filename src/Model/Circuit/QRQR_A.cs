/*
 * An equivalent-circuit model of a series resistance plus two resistor ∥ constant-phase stages,
 * with no series capacitor, so it has seven parameters. ResOhms chooses ohm or siemens storage for
 * the resistive terms, and CalcAt inverts siemens to ohms. EstimateParameters ignores the
 * measurements and loads the same fixed starting values every time.
 */
using System.Collections.Generic;

using MPFitLib;

namespace lanleRa.Model.Circuit
{
    public class QRQR_A : Model
    {
        //
        // Setup
        //
        private ParameterSet Params;
        /// <summary>
        /// Named Re in ohms or Ge in siemens by ResOhms. The estimator's name lookups depend on
        /// that same choice.
        /// </summary>
        private Parameter ReGe;
        private Parameter Qm;
        private Parameter Alpha_m;
        private Parameter RmGm;
        private Parameter Qn;
        private Parameter Alpha_n;
        private Parameter RnGn;

        public override ParameterSet Parameters { get { return Params; } }
        
        public QRQR_A()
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
            // Z = R_e + (R_m ∥ Q_m) + (R_n ∥ Q_n), each parallel pair taken as product over sum.
            // In siemens mode each resistance is 1/G.
            double w = Omega(f);
            Complex elt2 = Resistor(Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value);
            Complex elt3 = CPE(w, Qm.Value, Alpha_m.Value);
            Complex elt4 = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
            Complex elt5 = CPE(w, Qn.Value, Alpha_n.Value);
            Complex elt6 = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value);

            Complex Zmix = (elt3 * elt2) / (elt3 + elt2);
            Complex Zmix2 = (elt5 * elt4) / (elt5 + elt4);

            Complex Z = elt6 + Zmix + Zmix2;
            return Z;
        }

        //
        // Estimators
        //
        public override bool EstimateParameters(List<TPDataPoint> steps)
        {
            // The steps list is never read, so this returns true even for an empty list, and the
            // result does not depend on the data.
            Parameters["Qm"].Value = 4.504e-8;
            Parameters["αm"].Value = 0.939;
            Parameters["Qn"].Value = 3.024e-7;
            Parameters["αn"].Value = 0.948;
          
            double Rd = 76720;
            double Rdl = 5203328;
            double Rs = 238; 

            if (Doc.Settings.ResOhms)
            {
                Parameters["Rm"].Value = Rd;
                Parameters["Rn"].Value = Rdl;
                Parameters["Re"].Value = Rs;
            }
            else
            {
                // Siemens mode stores reciprocals, e.g. Rs = 238 Ω becomes Ge = 1/238 ≈ 0.0042 S.
                Parameters["Gm"].Value = 1 / Rd;
                Parameters["Gn"].Value = 1 / Rdl;
                Parameters["Ge"].Value = 1 / Rs;
            }

            // These calls also clear any earlier lock. Exponents are bounded to [0, 1] and the
            // other values to at least 0.
            RmGm.LimitMin(0);
            RnGn.LimitMin(0);
            Qm.LimitMin(0);
            Qn.LimitMin(0);
            Alpha_m.Limit(0, 1);
            Alpha_n.Limit(0, 1);

            // Re estimation must go after RmGm estimates, so that we know what resulting gross resistance will be to compare it with.
            if (Doc.Settings.RsFixed0)
            {
                // Only the RsFixed0 setting locks the series term here. The fixed Rs is nonzero,
                // so Ge is finite and no infinity check is needed.
                ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
            }
            else
            {
                // Otherwise the series term is only bounded below by 0.
                ReGe.LimitMin(0);
            }

            return true;
        }
    }
}
