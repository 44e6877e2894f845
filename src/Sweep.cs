using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using lanleRa.Model;

namespace lanleRa
{
    /// <summary>
    /// One sweep of the instrument: the readings of each of the 8 wells over the scan range, and
    /// the model fitted to each well. Models, statistics and the results table row are not saved;
    /// a load refits them.
    /// </summary>
    public class Sweep
    {
        public DateTime When;
        public double FMin;
        public double FMax;
        public string Comment = "";
        public bool Include;
        public HWVersion HardwareVersion;
        public string HardwareInternalSerial;
        public Well[] Wells;

        [XmlIgnore]
        public DataRow ResultsTabEntry;

        public Sweep()
        {
            Wells = new Well[8];
            for (int w = 0; w < Wells.Length; w++)
            {
                Wells[w] = new Well();
            }
        }

        /// <summary>
        /// The readings of one well and the model fitted to them
        /// </summary>
        public class Well
        {
            public List<TPDataPoint> Readings = new List<TPDataPoint>();

            [XmlIgnore]
            public Model.Circuit.Model M;

            [XmlIgnore]
            public Statistics Stats;

            /// <summary>
            /// The readings the fit uses: those with a measurement inside the analysed range
            /// </summary>
            [XmlIgnore]
            public List<TPDataPoint> FitReadings
            {
                get { return Readings.Where(r => r.Measured != null && Doc.Settings.AnalyseFrequency(r.F)).ToList(); }
            }

            /// <summary>
            /// Goodness of fit of the well's model
            /// </summary>
            public class Statistics
            {
                public int Status;
                public double GOF;
                public double GOFMagnitude;
                public double GOFPhase;
                public double GOFNyquist;
                public double SigmaEstimated;

                public string InfoBlock
                {
                    get { return string.Format("GOF {0:F2} (mag {1:F2}, phase {2:F2}, Nyquist {3:F2}), σ {4:G3}", GOF, GOFMagnitude, GOFPhase, GOFNyquist, SigmaEstimated); }
                }
            }
        }
    }
}
