/*
 * A mutable complex number with public real and imaginary fields, magnitude and phase properties,
 * construction from phase and magnitude, and the four arithmetic operators. Each operator returns
 * a new object and leaves its operands unchanged.
 */
using System;

namespace lanleRa.Model
{
    /// <summary>
    /// An impedance as a complex number. Capacitive impedances have Im &gt; 0 and a positive phase,
    /// as the instrument reports them.
    /// </summary>
    public class Complex
    {
        public double Re;
        public double Im;

        public Complex()
        {
        }

        public Complex(double re, double im)
        {
            Re = re;
            Im = im;
        }

        /// <summary>
        /// Magnitude
        /// </summary>
        public double Z { get { return Math.Sqrt(Re * Re + Im * Im); } }

        /// <summary>
        /// Atan2 gives a phase between −π and π; for example (0, 1) gives π/2, which PhaseDeg turns
        /// into 90°.
        /// </summary>
        public double PhaseRad { get { return Math.Atan2(Im, Re); } }

        public double PhaseDeg { get { return PhaseRad * 180.0 / Math.PI; } }

        /// <summary>
        /// Floating-point cosine leaves a tiny remainder; for example FromPolarDegZ(90, 100) gives
        /// Re ≈ 6e-15 rather than exactly 0, and Im = 100.
        /// </summary>
        public static Complex FromPolarDegZ(double phaseDeg, double magnitude)
        {
            double phase = phaseDeg * Math.PI / 180.0;
            return new Complex(magnitude * Math.Cos(phase), magnitude * Math.Sin(phase));
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.Re + b.Re, a.Im + b.Im);
        }

        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.Re - b.Re, a.Im - b.Im);
        }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex(a.Re * b.Re - a.Im * b.Im, a.Re * b.Im + a.Im * b.Re);
        }

        public static Complex operator /(Complex a, Complex b)
        {
            // Multiplies by the conjugate of b and divides by |b|²; for example (1 + 1j)/(1 − 1j)
            // gives d = 2 and the result j. When b is zero, d is 0 and the parts come out NaN or
            // infinite without an exception.
            double d = b.Re * b.Re + b.Im * b.Im;
            return new Complex((a.Re * b.Re + a.Im * b.Im) / d, (a.Im * b.Re - a.Re * b.Im) / d);
        }
    }
}
