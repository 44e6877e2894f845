using System;
using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
    /// <summary>
    /// An equivalent circuit: its parameters, a first estimate from a sweep, and its impedance at
    /// a frequency. The element functions give capacitive impedances a positive imaginary part,
    /// as the instrument reports them.
    /// </summary>
    public abstract class Model
    {
        public abstract ParameterSet Parameters { get; }

        /// <summary>
        /// Set the parameters to rough starting values; false when the readings give nothing to
        /// estimate from.
        /// </summary>
        public abstract bool EstimateParameters(List<TPDataPoint> steps);

        /// <summary>
        /// Impedance of the circuit at frequency f (Hz)
        /// </summary>
        public abstract Complex CalcAt(double f);

        public static double Omega(double f)
        {
            return 2 * Math.PI * f;
        }

        public static Complex Resistor(double r)
        {
            return new Complex(r, 0);
        }

        public static Complex Capacitor(double omega, double c)
        {
            return new Complex(0, 1.0 / (omega * c));
        }

        /// <summary>
        /// Constant phase element: (cos απ/2 + j sin απ/2) / (Q ω^α)
        /// </summary>
        public static Complex CPE(double omega, double q, double alpha)
        {
            double m = 1.0 / (q * Math.Pow(omega, alpha));
            return new Complex(m * Math.Cos(alpha * Math.PI / 2), m * Math.Sin(alpha * Math.PI / 2));
        }
    }
}
