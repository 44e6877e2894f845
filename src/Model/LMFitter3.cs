/*
 * Fits a circuit model's free parameters to one well's measured impedance data with MPFit's
 * Levenberg-Marquardt solver. FitIt collects the parameters not marked DontFit and flattens each
 * reading into a real point and an imaginary point, weighted by the chosen setting. It then hands
 * them to the solver with EvalFunc as the residual callback. EvalFunc writes each trial vector
 * into the model before evaluating it, so the model's parameters change while solving. After
 * solving, the parameter errors are scaled and CalculateStats stores goodness-of-fit figures on
 * the well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MPFitLib;
using lanleRa.Model.Circuit;
using lanleRa.Model;

namespace lanleRa.Model
{
	/// <Summary>
	/// levenberg marquardt model fitting class
	/// </Summary>
	public class LMFitter3
	{
		/// <summary>
		/// Solver payload passed as the opaque vars argument, so the static EvalFunc can reach the
		/// well's model and the flattened data and weights.
		/// </summary>
		public class CustomUserVariable {
			public Sweep.Well W; 
			public double[] X;
			public double[] Y;
			public double[] Ey;
		}
		public Parameter[] FitParams;

		/// <summary>
		/// FitParams keeps the non-DontFit parameters in list order, the same order ParamsToModel
		/// uses, so solver index i always maps to the same parameter.
		/// </summary>
		void SetupParamArrays(Circuit.Model C)
		{
			int count=C.Parameters.List.Count(x=>!x.DontFit);
			FitParams=new Parameter[count];
			int i=0;
			foreach (Parameter p in C.Parameters.List) {
				if (!p.DontFit) {
					FitParams[i++]=p;
				}
			}
		}

		/// <summary>
		/// Copies solver vector p into the model's fit parameters in list order and clears their
		/// errors, because the old errors no longer match the new values.
		/// </summary>
		static void ParamsToModel(double[] p,Circuit.Model C)
		{
			int i=0;
			foreach (Parameter param in C.Parameters.List) {
				if (!param.DontFit) {
					param.Value=p[i];
					param.ErrorRaw=double.NaN;
					i++;
				}
			}
		}

		/// <summary>
		/// Last solver status, also copied into the well's statistics; it is 99 until a first fit
		/// runs.
		/// </summary>
		int Status=99;

		public bool FitIt(Sweep.Well w, bool justErrors)
		{
			if (w==null) return false;

			int preStatus=Status;

			SetupParamArrays(w.M);

			int i;
			int n=w.FitReadings.Count*2; // Nyquist points to fit!!

			double[] vx=new double[n];	// x values (freq)
			double[] vy=new double[n];	// y values (model value between Nyquist points)
			double[] verr=new double[n]; // standard errors

			int p=FitParams.Length;		// number of components to adjust
			double[] pPars=new double[p]; 	// local parameters for manipulating
			mp_par[] vPars=new mp_par[p];	// array of controls for the values

			for (i=0;i<p;i++)
			{
				pPars[i]=FitParams[i].Value;
				vPars[i]=FitParams[i].FitControl;
			}
			mp_result result=new mp_result(p) { resid=new double[n],covar=new double[p*p]};

            i = 0;
            double stdDevX, stdDevY;
            Complex y;
            foreach (TPDataPoint q in w.FitReadings) // checks if there is actually a fit values so there isn't a null error generating a nonresult
            {
           
                if (q.Measured != null)
                {
                    y = q.Measured;
                    switch (Doc.Settings.Weighting)
                    {
                        default:
                        case TQSettings.LMWeightingMethod.Unweighted:
                            stdDevX = stdDevY = 1.0;
                            break;
                        case TQSettings.LMWeightingMethod.Amplitude:
                            stdDevX = stdDevY = y.Z;
                            break;
                        case TQSettings.LMWeightingMethod.Parametric:
                            stdDevX = y.Re;
                            stdDevY = y.Im;
                            break;
                    }

                    vx[i] = q.F;
                    vy[i] = y.Re;
                    // Weights are reciprocal deviations: with Amplitude weighting and |y| = 2,
                    // both points get weight 0.5, so the residuals become relative errors.
                    verr[i] = 1.0 / Math.Abs(stdDevX);
                    i++;

                    vx[i] = q.F;
                    vy[i] = y.Im;
                    verr[i] = 1.0 / Math.Abs(stdDevY);
                    i++;
                }
            }

            {
                CustomUserVariable cxx = new CustomUserVariable
                {
                    W = w,
                    X = vx,
                    Y = vy,
                    Ey = verr
                };

                // With justErrors, maxiter = 0 makes the solver only evaluate the covariance at
                // the current values; the parameters are not copied back and the previous Status
                // is kept.
                mp_config cfg = justErrors ? new mp_config { maxiter = 0 } : null;
                Status=MPFit.Solve(EvalFunc, vy.Length, p, pPars,vPars,cfg, cxx, ref result);
                if (!justErrors)
                    ParamsToModel(pPars,w.M);
                else
                    Status=preStatus;
                int dof=vy.Length-p-1;

                for (i = 0; i < result.xerror.Length; i++)
                {
                    // Scales each raw solver error by the root of chi-square per degree of
                    // freedom, so bestnorm 40 with dof 10 doubles it. This must run after
                    // ParamsToModel, which resets ErrorRaw to NaN.
                    FitParams[i].ErrorRaw = result.xerror[i] * Math.Sqrt(result.bestnorm / (dof));
                }
                CalculateStats(w,verr,result,dof);
                // MPFit reports success with positive status codes.
                return Status > 0;
            }


		}

		/// <summary>
		/// Recomputes the model at each reading and stores the fit statistics on the well. Sigma
		/// comes from the weighted squared residuals. The magnitude, phase and real/imaginary
		/// scores are mean squared relative errors times 1000, and GOF averages the magnitude and
		/// phase scores.
		/// </summary>
		private void CalculateStats(Sweep.Well w,double[] weight,mp_result result,int dof)
		{
			double ssq = 0;
			double logerr=0;
			double maggof = 0,phasegof=0;
			int i=0;

			foreach (TPDataPoint q in w.FitReadings)
			{
				double weightX = weight[i];
				double weightY = weight[i+1];
				i += 2;

				Complex y=q.Measured;
				Complex z=w.M.CalcAt(q.F);
				double dx = y.Re - z.Re;
				double dy = y.Im - z.Im;

				ssq += dx * dx * weightX*weightX;
				ssq += dy * dy * weightY*weightY;

				double reldx=dx/y.Re;
				double reldy=dy/y.Im;

				logerr     += reldx*reldx;
				logerr     += reldy*reldy;

				double dph = (y.PhaseDeg - z.PhaseDeg) / y.PhaseDeg;
				double dm = (y.Z - z.Z) / y.Z;

				phasegof+=dph*dph;
				maggof += dm * dm;
			}
			logerr/=(w.FitReadings.Count*2);
			phasegof/=w.FitReadings.Count;
			maggof /=w.FitReadings.Count;

			logerr*=1000;
			phasegof*=1000;
			maggof*=1000;

			double sigma =Math.Sqrt(ssq / (2 * w.FitReadings.Count));
			w.Stats = new Sweep.Well.Statistics()
			{
				Status = this.Status,
				GOFMagnitude=maggof,
				GOFPhase=phasegof,
				GOFNyquist=logerr,
				SigmaEstimated = sigma,
				GOF=(phasegof+maggof)/2.0
			};
		}

		/// <summary>
		/// Residual callback: it loads trial vector p into the model, then fills dy with two
		/// weighted measured-minus-model differences per frequency. i is advanced inside the loop
		/// because the entries come in real/imaginary pairs, both evaluated at vx of the even
		/// index.
		/// </summary>
		static int EvalFunc(double[] p, double[] dy, IList<Double>[] dvec, Object vars)
		{
			CustomUserVariable cxx = (CustomUserVariable)vars;
			Circuit.Model C=cxx.W.M;

            double[] vx = cxx.X;
            double[] verr = cxx.Ey;
            double[] vy = cxx.Y;
			ParamsToModel(p,C);
			for (int i = 0; i < dy.Length; i++)
			{
				Complex z=C.CalcAt(vx[i]);
				dy[i] = (vy[i] - z.Re) * verr[i];
                i++;
				dy[i] = (vy[i] - z.Im) * verr[i];
			}
			return 0;
		}
	}
}
