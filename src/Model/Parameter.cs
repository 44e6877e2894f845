using System.Xml.Serialization;

using MPFitLib;
using lanleRa.Model.Circuit;

namespace lanleRa.Model
{
    /// <summary>
    /// A fitting parameter: a displayable value plus its initial guess, fit error, lock flag and
    /// optional min/max bounds that feed the curve fitter.
    /// </summary>
    public class Parameter : Displayable
    {
        #region Constructors
        public bool ShowByDefault = true;
        public Parameter(string name, string storedUnits, string tableFormat, bool showByDefault)
            : base(name, storedUnits, tableFormat)
        {
            ShowByDefault = showByDefault;
            DontFit = false;
            ErrorRaw = double.NaN;
            // New parameters start bounded below by zero and unbounded above, so a fit cannot
            // drive them negative unless a caller widens the limits.
            LimitMin(0);
        }

        public Parameter(Parameter o)
            : base(o)
        {
            // The base constructor copies the display fields and CopyFrom copies them again along
            // with the fit settings, so a copy keeps the source's lock and limits.
            CopyFrom(o);
        }

        public void CopyFrom(Parameter o)
        {
            CopyDisplayable(o);
            DontFit = o.DontFit;
            ErrorRaw = o.ErrorRaw;
            Guess = o.Guess;
            Min = o.Min;
            Max = o.Max;
            HasMin = o.HasMin;
            HasMax = o.HasMax;
            Locked = o.Locked;
        }

        public virtual Parameter DeepCopy()
        {
            return new Parameter(this);
        }
        #endregion

        #region Generic fitting parameter support
        /// <summary>
        /// Tracks the initial "Guess" value for this parameter in raw table format
        /// </summary>
        public double Guess = 0;

        /// <summary>
        /// Returns the same value as Guess, but in the "Table" "Pretty" format (eg uF, msec, kOhms)
        /// </summary>
        public string TableGuess
        {
            get
            {
                return ToTable(Guess).ToString(TableFormat);
            }
        }

        /// <summary>
        /// Do not use in the curve fitting exercise.  Pretend it isn't there
        /// </summary>
        public bool DontFit = false;

        /// <summary>
        /// Specifies the curve fit error estimate from TheFitter.  Will be NaN
        /// until a curve fit has been run.
        /// </summary>
        public virtual double ErrorRaw { get; set; }

        /// <summary>
        /// Get Error as percent of value
        /// </summary>
        public virtual double ErrorPct
        {
            get
            {
                // A zero value would divide by zero, so zero is reported as 0% instead of infinity
                // or NaN.
                if (Value != 0)
                {
                    // Example: ErrorRaw 5 on Value 200 gives 2.5. Stays NaN until a fit has set
                    // ErrorRaw.
                    return 100 * ErrorRaw / Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Keep track of the initial settings for running a curve fit
        /// </summary>
        public virtual mp_par FitControl
        {
            get
            {
                mp_par mpp = new mp_par();
                // A locked parameter is marked limited on both ends even without HasMin or HasMax,
                // so the fitter is pinned to it.
                mpp.limited = new int[2] { (!Locked && !HasMin) ? 0 : 1, (!Locked && !HasMax) ? 0 : 1 };
                // Locking sets both limits to the current Value, which pins it in place. Unlimited
                // ends get double.MinValue or MaxValue, but the limited flags decide whether they
                // are used.
                mpp.limits = new double[2] { Locked ? Value : (HasMin ? Min : double.MinValue), Locked ? Value : (HasMax ? Max : double.MaxValue) };
                return mpp;
            }
        }

        /// <summary>
        /// Indicates that the parameter should not be allowed to vary during curve fit
        /// </summary>
        public virtual bool Locked { get; set; }

        /// <summary>
        /// Fit range is limited on one end or the other
        /// </summary>
        public virtual bool HasMin { get; set; }
        public virtual bool HasMax { get; set; }

        /// <summary>
        /// Min/Max fit limits.
        /// </summary>
        public virtual double Min { get; set; }
        public virtual double Max { get; set; }
        #endregion

        #region Helper functions
        public void Limit(double min, double max)
        {
            Min = min;
            Max = max;
            HasMin = true;
            HasMax = true;
            // Limiting always clears Locked, so calling Limit on a locked parameter frees it to
            // vary again.
            Locked = false;
        }

        public void Lock(double value)
        {
            Locked = true;
            // Value is set after Locked so that FitControl pins the fit to this value.
            Value = value;
        }

        public void LimitMin(double v)
        {
            Min = v;
            HasMin = true;
            Max = double.MaxValue;
            HasMax = false;
            // Like Limit, this clears any lock and removes any upper bound.
            Locked = false;
        }
        #endregion
    }
}
