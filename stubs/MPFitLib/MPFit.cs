// Stand-in for MPFitLib, written for this project because no package registry serves that library.
// A small bounded Levenberg-Marquardt least-squares solver with the entry point lanleRa calls.
using System;

namespace MPFitLib
{
	public static class MPFit
	{
		// Success codes (> 0).
		const int StatusChiConverged = 1;	// chi-square change within ftol (or chi-square 0)
		const int StatusParConverged = 2;	// step within xtol
		const int StatusBothConverged = 3;	// both of the above
		const int StatusOrthogonal = 4;		// gradient within gtol, or every free parameter held at a bound
		const int StatusMaxIter = 5;		// maxiter reached; also maxiter 0 and no free parameters
		const int StatusNoProgress = 6;		// no step lowers the chi-square any more
		// Error codes (<= 0); the parameters are then left as given.
		const int ErrInput = -1;			// null function or arrays, m or npar not positive, non-finite free start
		const int ErrFunction = -2;		// the user function returned a negative value
		const int ErrStartNotFinite = -3;	// residuals at the start are NaN or infinite
		const int ErrBounds = -4;		// a lower limit above its upper limit

		const double MaxLambda = 1e16;

		/// <summary>
		/// Minimises the sum of squares of the m residuals func writes, over the npar parameters p
		/// (start values in, best values out), within the bounds of pars (null = unbounded).
		/// The last call of func is made at the best parameters. Returns a status code.
		/// </summary>
		public static int Solve(mp_func func, int m, int npar, double[] p, mp_par[] pars, mp_config config, object vars, ref mp_result result)
		{
			if (result == null) result = new mp_result(npar);
			int status = Check(func, m, npar, p, pars, out double[] lo, out double[] hi, out int[] free);
			if (status != 0) return status;
			return Run(func, m, npar, p, lo, hi, free, config ?? new mp_config(), vars, result);
		}

		// Validates the input and turns the controls into bounds and a list of free parameters.
		static int Check(mp_func func, int m, int npar, double[] p, mp_par[] pars, out double[] lo, out double[] hi, out int[] free)
		{
			lo = hi = null; free = null;
			if (func == null || m <= 0 || npar <= 0 || p == null || p.Length < npar) return ErrInput;
			lo = new double[npar];
			hi = new double[npar];
			var freeList = new System.Collections.Generic.List<int>();
			for (int j = 0; j < npar; j++) {
				mp_par c = pars != null && j < pars.Length ? pars[j] : null;
				bool useLo = Used(c, 0), useHi = Used(c, 1);
				lo[j] = useLo ? c.limits[0] : double.NegativeInfinity;
				hi[j] = useHi ? c.limits[1] : double.PositiveInfinity;
				if (useLo && useHi && lo[j] == hi[j]) continue;		// locked: stays at its start value, even an infinite one
				if (double.IsNaN(p[j]) || double.IsInfinity(p[j])) return ErrInput;
				if (lo[j] > hi[j]) return ErrBounds;
				freeList.Add(j);
			}
			free = freeList.ToArray();
			return 0;
		}

		static bool Used(mp_par c, int end) =>
			c != null && c.limited != null && c.limits != null && c.limited.Length > end && c.limits.Length > end
			&& c.limited[end] != 0 && !double.IsNaN(c.limits[end]);

		static int Run(mp_func func, int m, int npar, double[] p, double[] lo, double[] hi, int[] free, mp_config cfg, object vars, mp_result result)
		{
			int nfree = free.Length;
			const double ftol = 1e-10, xtol = 1e-10, gtol = 1e-10;
			int maxiter = cfg.maxiter < 0 ? 200 : cfg.maxiter;
			double relStep = Math.Sqrt(2.2204460492503131e-16);
			bool aborted = false;

			// Calls the user function; false when it aborted.
			bool Eval(double[] x, double[] f)
			{
				if (func(x, f, null, vars) < 0) aborted = true;
				return !aborted;
			}

			var x = new double[npar];
			Array.Copy(p, x, npar);
			if (maxiter > 0)
				foreach (int j in free) x[j] = Math.Min(Math.Max(x[j], lo[j]), hi[j]);
			var f = new double[m];
			if (!Eval(x, f)) return ErrFunction;
			double chi2 = SumSq(f);
			if (double.IsNaN(chi2) || double.IsInfinity(chi2)) return ErrStartNotFinite;

			var jac = new double[nfree][];
			for (int k = 0; k < nfree; k++) jac[k] = new double[m];
			var a = new double[nfree, nfree];
			var g = new double[nfree];
			var xt = new double[npar];
			var ft = new double[m];
			var ftmp = new double[m];

			// Forward-difference Jacobian of f at x into jac, stepping inside the bounds.
			bool Jacobian()
			{
				Array.Copy(x, xt, npar);
				for (int k = 0; k < nfree; k++) {
					int j = free[k];
					double xj = x[j], h = relStep * Math.Abs(xj);
					if (h == 0) h = relStep;
					if (xj + h > hi[j])
						h = xj - h >= lo[j] ? -h : (hi[j] - xj >= xj - lo[j] ? hi[j] - xj : lo[j] - xj);
					xt[j] = xj + h;
					h = xt[j] - xj;
					bool ok = h != 0;
					if (ok) {
						if (!Eval(xt, ftmp)) return false;
						for (int i = 0; i < m && ok; i++) {
							jac[k][i] = (ftmp[i] - f[i]) / h;
							ok = !double.IsNaN(jac[k][i]) && !double.IsInfinity(jac[k][i]);
						}
					}
					if (!ok) Array.Clear(jac[k], 0, m);	// no usable derivative: the step leaves it alone
					xt[j] = xj;
				}
				// Normal matrix JᵀJ and gradient Jᵀf (half the gradient of the chi-square).
				for (int k = 0; k < nfree; k++) {
					g[k] = Dot(jac[k], f, m);
					for (int l = 0; l <= k; l++) a[k, l] = a[l, k] = Dot(jac[k], jac[l], m);
				}
				return true;
			}

			int status = StatusMaxIter, iter = 0;
			double lambda = 1e-3, nu = 2;
			bool jacAtX = false;
			var act = new int[nfree];
			var step = new double[nfree];
			while (iter < maxiter && nfree > 0) {
				if (!Jacobian()) return ErrFunction;
				jacAtX = true;
				if (chi2 == 0) { status = StatusChiConverged; break; }

				// Parameters at a bound that the descent direction (-g) pushes outward are held.
				int nact = 0;
				double gmax = 0;
				for (int k = 0; k < nfree; k++) {
					int j = free[k];
					bool held = (x[j] <= lo[j] && g[k] > 0) || (x[j] >= hi[j] && g[k] < 0);
					if (held || !(a[k, k] > 0)) continue;
					act[nact++] = k;
					gmax = Math.Max(gmax, Math.Abs(g[k]) / Math.Sqrt(a[k, k] * chi2));
				}
				if (nact == 0 || gmax <= gtol) { status = StatusOrthogonal; break; }

				double xnorm = 0;
				for (int k = 0; k < nfree; k++) xnorm += a[k, k] * x[free[k]] * x[free[k]];
				xnorm = Math.Sqrt(xnorm);
				iter++;
				status = 0;
				while (status == 0) {
					// Marquardt step on the system scaled to a unit diagonal: (S·A·S + λI)·y = -S·g, step = S·y.
					var b = new double[nact, nact];
					var y = new double[nact];
					for (int r = 0; r < nact; r++) {
						int kr = act[r];
						double sr = 1 / Math.Sqrt(a[kr, kr]);
						y[r] = -g[kr] * sr;
						for (int c = 0; c < nact; c++) b[r, c] = a[kr, act[c]] * sr / Math.Sqrt(a[act[c], act[c]]);
						b[r, r] += lambda;
					}
					if (!CholeskySolve(b, y, nact)) {
						lambda *= nu;
						nu *= 2;
						if (lambda > MaxLambda) status = StatusNoProgress;
						continue;
					}
					Array.Copy(x, xt, npar);
					for (int r = 0; r < nact; r++) {
						int j = free[act[r]];
						xt[j] = Math.Min(Math.Max(x[j] + y[r] / Math.Sqrt(a[act[r], act[r]]), lo[j]), hi[j]);
					}
					// Step actually taken (after clipping at the bounds), its scaled size and predicted chi-square.
					double dnorm = 0;
					Array.Copy(f, ftmp, m);
					for (int k = 0; k < nfree; k++) {
						step[k] = xt[free[k]] - x[free[k]];
						dnorm += a[k, k] * step[k] * step[k];
						if (step[k] != 0) for (int i = 0; i < m; i++) ftmp[i] += jac[k][i] * step[k];
					}
					dnorm = Math.Sqrt(dnorm);
					double pred = (chi2 - SumSq(ftmp)) / chi2;
					bool xconv = dnorm <= xtol * xnorm;

					if (!Eval(xt, ft)) return ErrFunction;
					double chi2t = SumSq(ft);
					double actual = (chi2 - chi2t) / chi2;
					if (chi2t < chi2) {
						// Accepted: move there and adapt λ to how well the linear model predicted the gain.
						Array.Copy(xt, x, npar);
						Array.Copy(ft, f, m);
						chi2 = chi2t;
						jacAtX = false;
						if (pred > 0) {
							double rho = actual / pred;
							lambda *= Math.Max(1.0 / 3, 1 - Math.Pow(2 * rho - 1, 3));
							nu = 2;
						}
						bool fconv = chi2 == 0 || (actual <= ftol && pred <= ftol);
						status = fconv && xconv ? StatusBothConverged : fconv ? StatusChiConverged : xconv ? StatusParConverged : -1;
					}
					else {
						lambda *= nu;
						nu *= 2;
						if (xconv) status = StatusParConverged;
						else if (lambda > MaxLambda) status = StatusNoProgress;
					}
				}
				if (status > 0) break;
				status = StatusMaxIter;
			}

			// Covariance from the Jacobian at the best point, then a last call there so the caller's
			// model holds the best parameters.
			if (!jacAtX && nfree > 0 && !Jacobian()) return ErrFunction;
			var cov = (double[,])a.Clone();
			InvertPsd(cov, nfree);
			Array.Copy(x, p, npar);
			if (!Eval(p, f)) return ErrFunction;

			result.bestnorm = SumSq(f);
			if (result.resid != null && result.resid.Length >= m) Array.Copy(f, result.resid, m);
			if (result.xerror == null || result.xerror.Length < npar) result.xerror = new double[npar];
			Array.Clear(result.xerror, 0, result.xerror.Length);
			bool fillCovar = result.covar != null && result.covar.Length >= npar * npar;
			if (fillCovar) Array.Clear(result.covar, 0, npar * npar);
			for (int k = 0; k < nfree; k++) {
				result.xerror[free[k]] = Math.Sqrt(Math.Max(cov[k, k], 0));
				if (fillCovar)
					for (int l = 0; l < nfree; l++) result.covar[free[k] * npar + free[l]] = cov[k, l];
			}
			return status;
		}

		static double Dot(double[] u, double[] v, int n)
		{
			double s = 0;
			for (int i = 0; i < n; i++) s += u[i] * v[i];
			return s;
		}

		static double SumSq(double[] v) => Dot(v, v, v.Length);

		// Solves b·y = rhs (b symmetric positive definite, overwritten) by Cholesky; rhs becomes y.
		// False when b is not positive definite.
		static bool CholeskySolve(double[,] b, double[] y, int n)
		{
			for (int j = 0; j < n; j++) {
				double d = b[j, j];
				for (int k = 0; k < j; k++) d -= b[j, k] * b[j, k];
				if (!(d > 0)) return false;
				b[j, j] = Math.Sqrt(d);
				for (int i = j + 1; i < n; i++) {
					double s = b[i, j];
					for (int k = 0; k < j; k++) s -= b[i, k] * b[j, k];
					b[i, j] = s / b[j, j];
				}
			}
			for (int i = 0; i < n; i++) {
				for (int k = 0; k < i; k++) y[i] -= b[i, k] * y[k];
				y[i] /= b[i, i];
			}
			for (int i = n - 1; i >= 0; i--) {
				for (int k = i + 1; k < n; k++) y[i] -= b[k, i] * y[k];
				y[i] /= b[i, i];
			}
			return true;
		}

		// Inverts the symmetric positive semi-definite a in place with the sweep operator, after
		// scaling it to a unit diagonal. Parameters the residuals do not determine (a vanishing
		// pivot) get zero rows and columns.
		static void InvertPsd(double[,] a, int n)
		{
			var s = new double[n];
			var swept = new bool[n];
			for (int i = 0; i < n; i++) s[i] = a[i, i] > 0 ? 1 / Math.Sqrt(a[i, i]) : 0;
			for (int i = 0; i < n; i++)
				for (int j = 0; j < n; j++) a[i, j] *= s[i] * s[j];
			for (int k = 0; k < n; k++) {
				double d = a[k, k];
				if (!(d > 1e-14)) continue;
				for (int i = 0; i < n; i++)
					for (int j = 0; j < n; j++)
						if (i != k && j != k) a[i, j] -= a[i, k] * a[k, j] / d;
				for (int i = 0; i < n; i++)
					if (i != k) { a[i, k] /= d; a[k, i] /= d; }
				a[k, k] = -1 / d;
				swept[k] = true;
			}
			for (int i = 0; i < n; i++)
				for (int j = 0; j < n; j++) a[i, j] = swept[i] && swept[j] ? -a[i, j] * s[i] * s[j] : 0;
		}
	}
}
