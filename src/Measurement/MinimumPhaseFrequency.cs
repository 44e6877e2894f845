using System;
using lanleRa.Model;
using lanleRa.Model.Circuit;
using static lanleRa.Sweep;

namespace lanleRa.Measurement
{
	/// <summary>
	/// Find the minimum phase point and check the value of phase
	/// </summary>
	internal class MinPhaseFinder
	{
		static int Iteration;

		/// <summary>
		/// Coarse scan in 1 Hz steps, then a 0.1 Hz scan within ±1 Hz of the coarse result, clamped
		/// to the sweep range.
		/// </summary>
		public static Complex Find(Model.Circuit.Model M, double fMin, double fMax, out double freqAt)
		{
			double r_freq = CheckBetween(M, fMin, fMax, 1);
			// Try harder - not always find min phase
			r_freq = CheckBetween(M, Math.Max(fMin, r_freq-1), Math.Min(fMax,r_freq+1), 0.1);
			
			freqAt = r_freq;

			return M.CalcAt(r_freq);
		}

		/// <summary>
		/// Returns the first frequency with the lowest model phase; if fMin exceeds fMax the loop
		/// never runs and 0 is returned.
		/// </summary>
		private static double CheckBetween(Model.Circuit.Model M, double fMin, double fMax, double step)
		{
			double r_freq = 0;
			double r = 0;

			bool firstrun = true;

			//
			// Find the minimum phase in this span (fMin, fMax)
			//
			for (double f = fMin; f <= fMax; f += step)
				{
					Complex c = M.CalcAt(f);

					if (firstrun || c.PhaseRad < r)
					{
						r_freq = f;
						r = c.PhaseRad;

						firstrun = false;
					}
				}

			return r_freq;
		}
	}
	/// <summary>
	/// Impedance at frequency where phase is at minimum
	/// </summary>
	public class MinimumPhaseFrequency: Measurement
	{
		public override string ID
			{
				get { return "MP-F"; }
			}

		public override double ValueFor(TQSettings settings, Well well, Model.Circuit.Model M, double fMin, double fMax, out bool OK)
			{
				double f;

				Complex Z = MinPhaseFinder.Find(M, fMin, fMax, out f);

				// If the found frequency is one of the ends of the sweep range,
				// something's gone wrong
				OK = (f != fMin && f != fMax);

				if (Z != null) return f;
				else return 0.0;
			}

		public MinimumPhaseFrequency()
			: base("Frequency at Minimum Phase", "Hz", "F1", false, false, false)
			{
				ChartSeriesNameBase = "FminP";
				_ColumnName = "FminP";
				WhichAxis = Model.Displayable.Axis.Right;
			}
	}

	public class MinimumPhasePhase : Measurement
		{
			public override string ID
				{
					get { return "MP-P"; }
				}

			public override double ValueFor(TQSettings settings, Well well, Model.Circuit.Model M, double fMin, double fMax, out bool OK)
				{
					double f;

					Complex Z = MinPhaseFinder.Find(M, fMin, fMax, out f);

                    // If the found frequency is one of the ends of the sweep range,
                    // something's gone wrong
                    OK = (f != fMin && f != fMax);

                    if (Z != null) return Z.PhaseDeg;
					else return 0.0;
				}

			public MinimumPhasePhase()
				: base("Phase at Minimum Phase", "°", "F1", false, false, false)
				{
					ChartSeriesNameBase = "PminP";
					_ColumnName = "PminP";
					WhichAxis = Model.Displayable.Axis.Right;
				}
		}

	public class MinimumPhaseMagnitude : Measurement
	{
		readonly bool AsOhms;

		public override string ID
			{
				get { return "MP-Z"; }
			}

		public override double ValueFor(TQSettings settings, Well well, Model.Circuit.Model M, double fMin, double fMax, out bool OK)
			{
				double f;

				Complex Z = MinPhaseFinder.Find(M, fMin, fMax, out f);
	
				// If the found frequency is one of the ends of the sweep range,
				// something's gone wrong
				OK = (f != fMin && f != fMax);
	
				// Admittance is the reciprocal of the impedance magnitude, for example |Z| = 2000
				// Ω gives 5e-4 S.
				if (Z != null) return AsOhms ? Z.Z : 1/Z.Z;
				//  If failed, return a fallback value
				else return AsOhms ? 0 : 1e-6;
			}

		public MinimumPhaseMagnitude(bool asOhms)
			: base((asOhms ? "Impedance" : "Admittance") + " at Minimum Phase", asOhms ? "Ω" : "S", asOhms ? "F0" : "F2", false, false, false)
			{
				AsOhms = asOhms;
				StoredToLinGraphPower = asOhms ? 3 : -6;
				StoredToTablePower = asOhms ? 3 : -6;
				ChartSeriesNameBase = asOhms ? "ZminP" : "YminP";
				_ColumnName = asOhms ? "ZminP" : "YminP";
				WhichAxis = Model.Displayable.Axis.Left;
			}
	}
}
