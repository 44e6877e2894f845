using System.Collections.Generic;

namespace lanleRa.Model.Circuit
{
	/// <summary>
	/// Series resistance and capacitor in series with a parallel R-CPE circuit and a parallel R-C circuit.
	/// </summary>
	public class CQRCR : Model
		{
			#region Parameter declaration

			private ParameterSet Params;

			private Parameter ReGe;

			private Parameter Cs;

			private Parameter Qm;
			private Parameter Alpha_m;
			private Parameter RmGm;

			private Parameter Cn;
			private Parameter RnGn;

			#endregion
			// PARAMETER DECLARATION

			
			#region Parameter initialization

			/// <summary>
			/// Model parameters - public set
			/// </summary>
			public override ParameterSet Parameters
				{
					get { return Params; }
				}

			/// <summary>
			/// Creates a new instance
			/// </summary>
			public CQRCR()
				{
					//
					// Init parameters
					//
					Params = new ParameterSet();

					// The same field holds ohms or siemens depending on the setting at
					// construction; CalcAt and EstimateParameters branch on the same setting.
					if (Doc.Settings.ResOhms)
						ReGe = new Parameter(
							"Re", "Ω", "F0"
						, false
						)
						{
							StoredToTablePower = 0, StoredToLinGraphPower = 0,
							WhichAxis = Displayable.Axis.Right
						};
					else ReGe = new Parameter(
						 "Ge", "S", "F2"
						 , false
						 )
						{
							StoredToTablePower = -3, StoredToLinGraphPower = -3,
							WhichAxis = Displayable.Axis.Left
						};

					Cs = new Parameter(
					  "Cs", "F", "F2"
					, false
					)
						{
							StoredToTablePower = -9, StoredToLinGraphPower = -9,
							WhichAxis = Displayable.Axis.Right
						};

					if (Doc.Settings.ResOhms)
						RmGm = new Parameter(
							"Rm", "Ω", "F2"
							, true
							)
							{
								StoredToTablePower = 3, StoredToLinGraphPower = 3,
								WhichAxis = Displayable.Axis.Left
							};
					else RmGm = new Parameter(
						 "Gm", "S", "F3"
						 , true
						 )
						{
							StoredToTablePower = -6, StoredToLinGraphPower = -6,
							WhichAxis = Displayable.Axis.Left
						};

					Qm = new Parameter(
					  "Qm", "F", "F2"
					, false
					)
						{
							StoredToTablePower = -9, StoredToLinGraphPower = -9,
							WhichAxis = Displayable.Axis.Right
						};

					Alpha_m = new Parameter(
					  "αm", "", "F3"
				    , false
					)
						{
							StoredToTablePower = 0, StoredToLinGraphPower = -2,
							WhichAxis = Displayable.Axis.Right
						};



					if (Doc.Settings.ResOhms)
						RnGn = new Parameter(
							"Rn", "Ω", "F2"
							, true
							)
							{
								StoredToTablePower = 3, StoredToLinGraphPower = 3,
								WhichAxis = Displayable.Axis.Left
							};
					else RnGn = new Parameter(
						 "Gn", "S", "F3"
						 , true
						 )
						{
							StoredToTablePower = -6, StoredToLinGraphPower = -6,
							WhichAxis = Displayable.Axis.Left
						};

					Cn = new Parameter(
					  "Cn", "F", "F2"
					, true
					)
						{
							StoredToTablePower = -9, StoredToLinGraphPower = -9,
							WhichAxis = Displayable.Axis.Right
						};

					// Finalize parameters
					Params.Add(ReGe);
					Params.Add(Cs);
					Params.Add(RmGm);
					Params.Add(Qm);
					Params.Add(Alpha_m);
					Params.Add(RnGn);
					Params.Add(Cn);
				}
			#endregion

			#region Circuit calculation
			/// <summary>
			/// Calculate the circuit's impedance at a particular frequency
			/// </summary>
			/// <param name="f">Frequency (Hz)</param>
			/// <returns>impedance (Ω)</returns>
			public override Complex CalcAt(double f)
				{
					// Figure out omega
					var o = Omega(f);

					// Get our components
					var Zc = Capacitor(o, Cs.Value);

					// In conductance mode the stored value is inverted to get ohms.
					var RmT = Resistor(
						Doc.Settings.ResOhms ? RmGm.Value : 1 / RmGm.Value
					);
					var CPEm = CPE(o, Qm.Value, Alpha_m.Value);

					var RnT = Resistor(Doc.Settings.ResOhms ? RnGn.Value : 1 / RnGn.Value);
					var Cc = Capacitor(o, Cn.Value);

					var Re = Resistor(Doc.Settings.ResOhms ? ReGe.Value : 1 / ReGe.Value); // Re

					// Parallel combination Z1*Z2/(Z1+Z2) of the CPE and Rm branch.
					var zM = CPEm * RmT / (CPEm + RmT);
					var zC = Cc * RnT / (Cc + RnT);


					// Sum the impedances
					var Z = Re + Zc + zM + zC;

					return Z;
				}
			#endregion

			#region Estimate initial parameters
			public override bool EstimateParameters(List<TPDataPoint> steps)
				{
					//
					// Look though until we find a point at min and max frequency 
					// (assumed to be the front and back of TP steps, respectively), as well as a point that corresponds to minimum phase
					// This will be our point
					//
					if (steps.Count == 0) return false;

					TPDataPoint hF = null, lF = null, midF = null;
					var first = true;
					// Only measured points count; "first" flips on the first measured point, so
					// later comparisons never see a null reference.
					foreach (var point in steps)
						{
							if (point.Measured != null)
								{
									if (first || point.F < lF.F) lF = point;

									if (first || point.F > hF.F) hF = point;

									if (first || point.Measured.PhaseRad < midF.Measured.PhaseRad)
										{
											midF = point;
										}

									first = false;
								}
						}
					// We have enough data now to make a guess
					// Check for nulls -> if we don't have enough data, return false.
					if (lF == null || hF == null || midF == null)
						return false;

					//resistance at high frequency
					var ri = hF.Measured.Z;
					//resistance at low frequency
					var r = lF.Measured.Z;

					var fm = midF.F;
					var Zfm = midF.Measured;

					// Determine omega
					double omega1 = Omega(lF.F);
					double omega2 = Omega(hF.F);

					// Get some first guess parameters
					// Low frequency
					var Cs_guess = 1 / (r * omega1);
					var alpha_m_guess = 1;

					// High Frequency
					var Qm_guess = 1 / (ri * omega2);

					var fm_2 = Omega(fm);
					var Z_cc = Capacitor(fm_2, Cs_guess);

					//
					// CPEm works pretty well as a first guess
					//
					var Z_cpem = CPE(fm_2, Qm_guess, alpha_m_guess);
					// Removes the series capacitor's share at the minimum-phase frequency before
					// solving for the parallel resistor.
					var Z_meas = Zfm - Z_cc;
					// Solves Zp = Zc*R/(Zc+R) for R, giving R = Zc*Zp/(Zc-Zp).
					var Z_guess = Z_cpem * Z_meas / (Z_cpem - Z_meas);
					var RmGm_guess = Z_guess.Z;

					// Change values per some guesses
					
					var Re_val = Doc.Settings.RsFixed0 ? 0 : Doc.Settings.RsInitialValue;

					var RnGn_guess = RmGm_guess * 2;
					var Cn_guess = Qm_guess * 30;


					Parameters["Cs"].Value = Cs_guess;

					Parameters["Qm"].Value = Qm_guess;
					Parameters["αm"].Value = alpha_m_guess;

					Parameters["Cn"].Value = Cn_guess;

					if (Doc.Settings.ResOhms)
						{
							// The first guess goes to Rm and the doubled guess to Rn.
							Parameters["Rm"].Value = RmGm_guess;
							Parameters["Rn"].Value = RnGn_guess;
							Parameters["Re"].Value = Re_val;
						}
					else
						{
							Parameters["Gm"].Value = 1 / RmGm_guess;
							Parameters["Gn"].Value = 1 / RnGn_guess;
							Parameters["Ge"].Value = 1 / Re_val;
						}

					// Apply limits
					Cs.LimitMin(0);

					RmGm.LimitMin(0);
					RnGn.LimitMin(0);

					Qm.LimitMin(0);
					Alpha_m.Limit(0, 1);

					Cn.LimitMin(0);

					// A fixed series term is locked to zero ohms or infinite conductance.
					if (Doc.Settings.RsFixed0 || double.IsInfinity(ReGe.Value))
						ReGe.Lock(Doc.Settings.ResOhms ? 0 : double.PositiveInfinity);
					else ReGe.LimitMin(0);

					return true;
				}
			#endregion
		}
}
