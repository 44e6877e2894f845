/*
 * Declares an abstract measurement that subclasses define by giving an ID and computing ValueFor
 * from settings, a well, a circuit model and a frequency range, reporting success through OK;
 * three flags record default display choices.
 */
using lanleRa.Model;
using lanleRa.Model.Circuit;

namespace lanleRa.Measurement {
    /// <summary>
    /// A parameter that can be calculated for a data set
    /// </summary>
    public abstract class Measurement : Displayable {
        public bool GraphDefault;
        public bool TableDefault;
        public bool DVMDefault;

        public abstract string ID { get; }
        public abstract double ValueFor(TQSettings settings, Sweep.Well well, lanleRa.Model.Circuit.Model M, double fMin, double fMax, out bool OK);

        /// <summary>
        /// Displayable also uses name as the column and series base.
        /// </summary>
        protected Measurement(string name, string storedUnits, string tableFormat, bool graph, bool table,bool dvm) : base(name,storedUnits,tableFormat){
            GraphDefault = graph;
            TableDefault = table;
            DVMDefault = dvm;
        }// ctor
    }// Measurement
}
