namespace lanleRa {
    /// <summary>
    /// Find min and max across a set of values. Can be initialized with min, max to give you a running min, max
    /// </summary>
    /// <remarks>
    /// Example: foreach value calculate its L10 and give it to MinMax.Value - you'll get Min,Max that way
    /// </remarks>
    public class MinMax {

        /// <summary>
        /// While true, the next value replaces Min and Max instead of being compared with them, so
        /// any starting bounds are discarded.
        /// </summary>
        bool First;

        public MinMax(double min, double max) {
            // Passing false keeps the given bounds as a running range, so later values only widen
            // it.
            Reset(min, max, false);
        }

        /// <summary>
        /// Reset the bounds
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="first"></param>
        public void Reset(double min, double max, bool first) {
            Min = min;
            Max = max;
            First = first;
        }

        public double Min { get; set; }
        public double Max { get; set; }

        public bool IgnoreInfinities; // set to true if Inf/-Inf would stuff up the range

        /// <summary>
        /// Give me a new value - I'll return the extremes
        /// </summary>
        /// <param name="v"></param>
        public void Value(double v) {
            // Skipped infinities also leave First set, so the next finite value still seeds the
            // range.
            if (double.IsInfinity(v) && IgnoreInfinities) {
                return;
            }
            if(First) {
                Min = v;
                Max = v;
                First = false;
            } else {
                if(v < Min) {
                    Min = v;
                }
                if(v > Max) {
                    Max = v;
                }
            }// else
        }// Value

        /// <summary>
        /// Create a new one with unusable values
        /// </summary>
        public MinMax() {
            // The 10 and 100 are only visible until the first value arrives; with no values they
            // are what Min and Max return.
            First = true;
            Min = 10;
            Max = 100;
        }// new
    }// MinMax
}
