using System;
using System.IO;
using System.Xml.Serialization;
using lanleRa.Model;

namespace lanleRa
{
    /// <summary>
    /// The settings of a document: scan, model, fit limits, what is shown where, and the chart
    /// scales. Saved as the settings entry of a .tq or .tqset archive, or as plain XML.
    /// </summary>
    public class TQSettings
    {
        /// <summary>
        /// Name of the settings entry in a .tq or .tqset archive
        /// </summary>
        public const string ZipEntryName = "settings.xml";

        /// <summary>
        /// Graph, table or DVM
        /// </summary>
        public enum GTD { Graph, Table, DVM };
        public enum GOFType { GOF, Magnitude, Phase, Nyquist, Sigma };
        public enum LMWeightingMethod { Unweighted, Amplitude, Parametric };

        /// <summary>
        /// How often sweeps repeat in a run
        /// </summary>
        public class Repeat
        {
            public bool NoDelay = false;
            public int SecondsBetweenStarts = 60;
            public bool Infinite = false;
            public int StopAfter = 10;
            /// <summary>
            /// Sweeps done in this run
            /// </summary>
            [XmlIgnore]
            public int Count;
        }

        #region Scan
        public double ScanMin = 1;
        public double ScanMax = 10000;
        public int Steps = 10;
        public double Settle = 1;
        public double SweepTime = 1;
        public double ApplymV = 25;
        public int Offset = 0;
        public Repeat Repeats = new Repeat();
        public bool SyncSignals = false;
        public string SyncCOMPort = "";
        #endregion

        #region Model
        public string Model = "CCR";
        public bool ResOhms = true;
        public bool RsFixed0 = false;
        public double RsInitialValue = 0;
        public LMWeightingMethod Weighting = LMWeightingMethod.Amplitude;
        public bool AnalyseMin = false;
        public double AnalyseFMinValue = 1;
        public bool AnalyseMax = false;
        public double AnalyseFMaxValue = 10000;
        public bool ExtrapolateMin = false;
        public double ExtraploateFMin = 0.1;
        public bool ExtrapolateMax = false;
        public double ExtraploateFMax = 100000;
        public GOFType PrimaryGOF = GOFType.GOF;
        public double GOFThreshold = 10;
        public double ParameterErrorLimitPercent = 10;
        #endregion

        #region Display
        public bool[] DisplayWells = new bool[] { true, true, true, true, true, true, true, true };
        public bool TableGroupByParameter = true;
        public bool GraphPerChannel = false;
        /// <summary>
        /// The user's choices of what to show, per Measurement.ID, indexed by GTD
        /// </summary>
        public SerializableDictionary<string, bool[]> ShownMeasurements = new SerializableDictionary<string, bool[]>();

        public bool LeftScaleLogarithmic = false;
        public bool HistoryPointMarkers = false;
        public bool HistoryChartOmitBad = false;
        public bool MainLeftAuto = true;
        public double MainLeftMin = 0;
        public double MainLeftMax = 1000;
        public bool MainRightAuto = true;
        public double MainRightMin = 0;
        public double MainRightMax = 1000;
        public bool MainGridLinesX = true;
        public bool MainGridLinesY1 = true;
        public bool MainGridLinesY2 = false;

        public bool BodeLeftAuto = true;
        public double BodeLeftMin = 1;
        public double BodeLeftMax = 10000000;
        public bool BodeThetaAuto = true;
        public double BodeThetaMin = -90;
        public double BodeThetaMax = 90;
        public bool BodeGridLinesX = true;
        public bool BodeGridLinesY1 = true;
        public bool BodeGridLinesY2 = false;
        public bool BodePointsAndLines = true;

        public bool NyquistAuto = true;
        public double NyquistReMin = 0;
        public double NyquistReMax = 1000000;
        public double NyquistImMin = 0;
        public double NyquistImMax = 1000000;
        public bool NyquistLogarithmic = false;
        public bool NyquistGridLines = true;
        public bool NyquistPointsAndLines = true;

        public bool EISBodeFitOverlay = true;
        public bool EISNyquistFitOverlay = true;
        public bool SweepsBode = true;
        public bool SweepsNyquist = false;
        public bool SweepsFitOverlay = true;
        public bool SweepDiagnosticInfo = false;
        #endregion

        #region Rules
        /// <summary>
        /// Lower bound of the analysed range in force: 0 while AnalyseMin is off
        /// </summary>
        [XmlIgnore]
        public double AnalyseFMin
        {
            get { return AnalyseMin ? AnalyseFMinValue : 0; }
            set { AnalyseFMinValue = value; }
        }

        /// <summary>
        /// Upper bound of the analysed range in force: double.MaxValue while AnalyseMax is off
        /// </summary>
        [XmlIgnore]
        public double AnalyseFMax
        {
            get { return AnalyseMax ? AnalyseFMaxValue : double.MaxValue; }
            set { AnalyseFMaxValue = value; }
        }

        /// <summary>
        /// Whether a reading at frequency f is inside the analysed range
        /// </summary>
        public bool AnalyseFrequency(double f)
        {
            return !(AnalyseMin && f < AnalyseFMinValue) && !(AnalyseMax && f > AnalyseFMaxValue);
        }

        public bool ShowMeasurement(Measurement.Measurement m, GTD where)
        {
            bool[] choice;
            if (ShownMeasurements.TryGetValue(m.ID, out choice) && choice.Length > (int)where)
            {
                return choice[(int)where];
            }
            switch (where)
            {
                case GTD.Graph:
                    return m.GraphDefault;
                case GTD.Table:
                    return m.TableDefault;
                default:
                    return m.DVMDefault;
            }
        }

        public void SetShowMeasurement(Measurement.Measurement m, GTD where, bool show)
        {
            bool[] choice;
            if (!ShownMeasurements.TryGetValue(m.ID, out choice))
            {
                choice = new bool[] { ShowMeasurement(m, GTD.Graph), ShowMeasurement(m, GTD.Table), ShowMeasurement(m, GTD.DVM) };
                ShownMeasurements[m.ID] = choice;
            }
            choice[(int)where] = show;
        }

        /// <summary>
        /// The statistic PrimaryGOF names; NaN without statistics
        /// </summary>
        public double GOFValue(Sweep.Well.Statistics stats)
        {
            if (stats == null)
            {
                return double.NaN;
            }
            switch (PrimaryGOF)
            {
                case GOFType.Magnitude:
                    return stats.GOFMagnitude;
                case GOFType.Phase:
                    return stats.GOFPhase;
                case GOFType.Nyquist:
                    return stats.GOFNyquist;
                case GOFType.Sigma:
                    return stats.SigmaEstimated;
                default:
                    return stats.GOF;
            }
        }

        public bool GOFOK(Sweep.Well.Statistics stats)
        {
            return stats != null && GOFValue(stats) <= GOFThreshold;
        }

        public bool ParameterOK(Parameter p)
        {
            return p.ErrorPct <= ParameterErrorLimitPercent;
        }
        #endregion

        #region Files
        /// <summary>
        /// Write the settings entry into the archive, creating the archive if needed
        /// </summary>
        public void SaveToZip(string file)
        {
            Helper.SaveToZip(file, ZipEntryName, this);
        }

        /// <summary>
        /// Read the settings entry of an archive; null when it is absent or cannot be read
        /// </summary>
        public static TQSettings LoadFromZIP(string file)
        {
            return Helper.LoadFromZip<TQSettings>(file, ZipEntryName);
        }

        public void SaveToFile(string path)
        {
            using (FileStream s = File.Create(path))
            {
                new XmlSerializer(typeof(TQSettings)).Serialize(s, this);
            }
        }

        /// <summary>
        /// Read settings saved by SaveToFile; null on failure
        /// </summary>
        public static TQSettings CreateFromFile(string path)
        {
            try
            {
                using (FileStream s = File.OpenRead(path))
                {
                    return (TQSettings)new XmlSerializer(typeof(TQSettings)).Deserialize(s);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("TQSettings.CreateFromFile: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The defaults new documents start from, beside the recent files list
        /// </summary>
        public static string DefaultSettingsFile()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"MisaTro\lanleRa");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "DefaultSettings.xml");
        }
        #endregion
    }
}
