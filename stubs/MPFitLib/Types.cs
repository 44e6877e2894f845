// Stand-in for MPFitLib, written for this project because no package registry serves that library.
// The data types of the solver in MPFit.cs: parameter controls, configuration, result and the user function.
using System.Collections.Generic;

namespace MPFitLib
{
	/// <summary>
	/// User function: writes the residuals at parameters p into dy (the solver minimises their sum
	/// of squares). dvec is for analytic derivatives; this solver always passes null and uses finite
	/// differences. vars is handed through unchanged. A negative return value aborts the fit.
	/// </summary>
	public delegate int mp_func(double[] p, double[] dy, IList<double>[] dvec, object vars);

	/// <summary>
	/// Bounds of one parameter. limited[0]/limited[1] (non-zero = used) switch the lower limit
	/// limits[0] and the upper limit limits[1] on. Both ends used with equal limits fixes the parameter.
	/// </summary>
	public class mp_par
	{
		public int[] limited = new int[2];
		public double[] limits = new double[2];
	}

	/// <summary>
	/// Solver settings; a null configuration means these defaults.
	/// </summary>
	public class mp_config
	{
		/// <summary>Iteration limit; 0 evaluates the start only (errors without moving), negative means the default.</summary>
		public int maxiter = 200;
	}

	/// <summary>Outcome of MPFit.Solve.</summary>
	public class mp_result
	{
		/// <summary>Chi-square (sum of squared residuals) at the best parameters.</summary>
		public double bestnorm;
		/// <summary>Residuals at the best parameters; filled when given with at least m elements.</summary>
		public double[] resid;
		/// <summary>One-sigma errors, sqrt of the covariance diagonal (0 for fixed parameters).</summary>
		public double[] xerror;
		/// <summary>npar×npar covariance, row-major; filled when given with at least npar² elements.</summary>
		public double[] covar;

		public mp_result(int npar)
		{
			xerror = new double[npar > 0 ? npar : 0];
		}
	}
}
