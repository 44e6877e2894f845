using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using lanleRa.Model;
using lanleRa.Model.Circuit;
using lanleRa.Measurement;

namespace lanleRa
{
    /// <summary>
    /// Document object for one open dataset: the sweeps, the current settings, the results table
    /// built from them and the queue of sweeps waiting to be fitted. Views hook the public
    /// delegates to be told when any of these change.
    /// </summary>
    class Doc
    {
        #region Data
        /// <summary>
        /// Name of Comment column in results tab
        /// </summary>
        public static readonly string CommentColumnName = "Comment";
        /// <summary>
        /// Name of Row Number column in results tab
        /// </summary>
        public static readonly string RowCountColumnName = "RowCount";
        /// <summary>
        /// Name of relative time column in results tab
        /// </summary>
        public static readonly string TimeRelativeColumnName = "Time\ns";
        /// <summary>
        /// Name of time column in results table
        /// </summary>
        public static readonly string TimeColumnName = "Time";
        #endregion

        /// <summary>
        /// Serial port used for the instrument
        /// </summary>
        public string COMPort;

        #region Results Table Callbacks
        /// <summary>
        /// Every delegate except SweepRemoved and CheckOffset gets a handler in the constructor, so
        /// those can be invoked without a null check. SweepRemoved and CheckOffset are checked
        /// before each call.
        /// </summary>
        public delegate void SettingsChangedDel();
        public delegate void ModelChangedDel();
        public delegate void ParamsChangedDel();
        public delegate void NotesChangedDel();
        public delegate void CheckOffsetDel();
        public delegate void FilenameChangedDel();
        public delegate void NewResultsTabDel();
        public delegate void SweepAddedDel(Sweep sweep);
        public delegate void SweepRemovedDel(Sweep sweep);
        public delegate void SweepPartialResultsDel(Sweep sweep);
        public delegate void SweepCompleteDel(Sweep sweep);
        public delegate void SweepFitDoneDel(Sweep s);
        public delegate void StopThingsDel();
        public delegate void NewResultAddedDel(Sweep sweep, DataRow x);

        public SettingsChangedDel SettingsChanged;
        public ModelChangedDel ModelChanged;
        public ParamsChangedDel ParamsChanged;
        public NotesChangedDel NotesChanged;
        public CheckOffsetDel CheckOffset;
        public FilenameChangedDel FilenameChanged;
        public NewResultsTabDel NewResultsTab;
        public SweepAddedDel SweepAdded;
        public SweepRemovedDel SweepRemoved;
        public SweepPartialResultsDel SweepPartialResults;
        public SweepCompleteDel SweepComplete;
        public SweepFitDoneDel SweepFitDone;
        public StopThingsDel StopThings;
        public NewResultAddedDel NewResultAdded;
        #endregion

        #region Main data
        /// <summary>
        /// The data we have loaded from the instrument or file
        /// </summary>
        public TQData Data;
        /// <summary>
        /// Current filename, or null if file not yet saved
        /// </summary>
        public string CurrentFilename;
        /// <summary>
        /// Dirty flag indicating unsaved data
        /// </summary>
        public bool Dirty { get; private set; }
        /// <summary>
        /// Set the dirty flag
        /// </summary>
        /// <param name="dirty">to this value</param>
        public void SetDirty(bool dirty)
        {
            // FilenameChanged is raised only when the flag actually flips, so repeated
            // SetDirty(true) calls during partial results do not redraw the title each time.
            bool wasDirty = Dirty;
            Dirty = dirty;
            if (wasDirty != Dirty)
            {
                FilenameChanged();
            }
        }
        /// <summary>
        /// Settings including model to use
        /// </summary>
        public static TQSettings Settings { get; set; }
        /// <summary>
        /// Results tab for display
        /// </summary>
        public DataTable ResultsTab = new DataTable("Results");
        /// <summary>
        /// What measurements we display ordered the same as columns in the results tab, not the same as the ones in Sweeps.
        /// These fill in 8 columns per measurement; e.g. if measurements are A, B, C then:
        /// A1, A2...A8,B1...B8,C1...C8 in that order
        /// </summary>
        public List<Measurement.Measurement> AllMeasurements;
        /// <summary>
        /// Things to do when we do a fit, etc calc sweep
        /// </summary>
        Queue<Sweep> PendingCalculations = new Queue<Sweep>();
        /// <summary>
        /// Flag that indicates we are in a fitting thread
        /// </summary>
        bool FittingBusy = false;
        /// <summary>
        /// Indicates which cells are OK; ordered as results tab rows
        /// </summary>
        public List<bool[]> RTCellOK = new List<bool[]>();
        /// <summary>
        /// Recently Used Files
        /// </summary>
        public RecentFiles RecentFiles;
        #endregion
        #region Setup
        /// <summary>
        /// Create the object, create a new results table
        /// </summary>
        public Doc()
        {
            // The measurement list and data exist before CreateNewSettings and
            // RecalculateAndRefill run, because both read them. The handlers are attached before
            // RecalculateAndRefill, which calls NewResultsTab.
            AllMeasurements = new List<Measurement.Measurement>();
            Data = new TQData();
            SetDirty(false);
            RecentFiles = new RecentFiles();
            SweepComplete += SweepCompleteFunc;
            ModelChanged += ModelChangedFunc;
            ParamsChanged += ParametersChangedFunc;
            SweepPartialResults += SweepPartialResultsFunc;
            SweepFitDone += SweepFitDoneFunc;                     // Call back when a thread has finished fitting
            SettingsChanged += Nothing;
            SweepAdded += Nothing;
            StopThings += Nothing;
            NewResultsTab += Nothing;
            NewResultAdded += Nothing;
            NotesChanged += Nothing;
            FilenameChanged += Nothing;
            CreateNewSettings();
            RecalculateAndRefill(true);
        }
        /// <summary>
        /// Build new settings from defaults
        /// </summary>
        void CreateNewSettings()
        {
            // Cleared first so that a settings file that fails to load falls through to the
            // built-in defaults instead of keeping stale settings.
            Settings = null;
            if (File.Exists(TQSettings.DefaultSettingsFile()))
            {
                Settings = TQSettings.CreateFromFile(TQSettings.DefaultSettingsFile());
            }
            if (Settings == null)
            {
                Settings = new TQSettings();
            }
            SetupAllMeasurements();
        }
        public enum NameStyle
        {
            ForDevice,
            Compact,
            Long
        };
        /// <summary>
        /// Wells 0 to 5 are numbered 1 to 6, and wells 6 and 7 are test wells named T1 and T2. For
        /// example, n = 6 gives "T1" in Compact style and "Test 1" in Long style. ForDevice style
        /// always gives the plain 1-based number in invariant culture, so n = 6 gives "7".
        /// </summary>
        public static string WellName(int n, NameStyle style)
        {
            if (style == NameStyle.ForDevice)
            {
                return (n + 1).ToString(CultureInfo.InvariantCulture);
            }
            if (n < 6)
            {
                string well = (n + 1).ToString();
                switch (style)
                {
                    case NameStyle.Compact:
                        return well;
                    case NameStyle.Long:
                        return "Well " + well;
                }
                return "?";
            }
            string test = (n - 5).ToString();
            switch (style)
            {
                case NameStyle.Compact:
                    return "T" + test;
                case NameStyle.Long:
                    return "Test " + test;
            }
            return "?";
        }

        void Nothing(Sweep sweep, DataRow row) { }
        void Nothing(Sweep sweep) { }
        void Nothing() { }
        public string WellList(bool forDevice)
        {
            // The device list uses spaces between the names and the display list uses commas. For
            // 8 wells the device list is "1 2 3 4 5 6 7 8".
            string sep = (forDevice ? " " : ",");
            StringBuilder sb = new StringBuilder(32);
            bool first = true;
            for (int w = 0; w < 8; w++)
            {
                if (!first) { sb.Append(sep); }
                first = false;
                sb.Append(WellName(w, forDevice ? NameStyle.ForDevice : NameStyle.Compact));
            }
            return sb.ToString();
        }
        #endregion
        #region Model recalculation

        /// <summary>
        /// Create the model with the current settings
        /// </summary>
        /// <returns>a new model object</returns>
        public static Model.Circuit.Model CreateModel()
        {
            return Circuits.Create(Settings.Model);
        }
        /// <summary>
        /// Setup allMeasurements, an ordered list of the parameters/measurements we present
        /// </summary>
        void SetupAllMeasurements()
        {
            // If changing the order, remember to check places that know
            // (the show outputs dialog and the averages)
            AllMeasurements.Clear();
            // Model parameters first
            Model.Circuit.Model m = Doc.CreateModel();
            // The order matters. The model parameters come first, then the three minimum-phase
            // values, then GOF. The column order and other code that indexes this list depend on
            // it.
            for (int i = 0; i < m.Parameters.Count; i++)
            {
                AllMeasurements.Add(new CircuitParameter(m.Parameters[i]));
            }
            AllMeasurements.Add(new MinimumPhasePhase());
            AllMeasurements.Add(new MinimumPhaseFrequency());
            // The resistance setting is read when the list is built, so a change to ResOhms only
            // takes effect after SetupAllMeasurements runs again.
            AllMeasurements.Add(new MinimumPhaseMagnitude(Doc.Settings.ResOhms));
            AllMeasurements.Add(new GOF());
        }
        /// <summary>
        /// Things that need to be done when the model changes
        /// </summary>
        public void ModelChangedFunc()
        {
            // Fitting is stopped before the measurement list and table are rebuilt, so a fit still
            // running does not use a model type that is being replaced.
            StopFitting();
            SetupAllMeasurements();
            SetupResultsTab();
            RecalculateAndRefill(true);
        }
        /// <summary>
        /// Stop the fitting thread
        /// </summary>
        void StopFitting()
        {
            // Only queued work is dropped. A fit already in progress is allowed to finish, and
            // this waits for it by polling FittingBusy. If that fit is running on the calling
            // thread, the wait never ends.
            PendingCalculations.Clear();
            while (FittingBusy)
            {
                Thread.Sleep(50);
            }
        }
        /// <summary>
        /// Things that need to be done when parameters change
        /// </summary>
        public void ParametersChangedFunc()
        {
            // False here keeps the existing fits and only rebuilds the table from them.
            RecalculateAndRefill(false);
        }
        #endregion

        #region Sweep Stuff
        /// <summary>
        /// Add a new sweep
        /// </summary>
        /// <param name="versionInfo">hardware version</param>
        /// <param name="internalSerial">hardware family name</param>
        /// <returns>what was added</returns>
        public Sweep NewSweep(HWVersion versionInfo, string internalSerial)
        {
            // The scan range is copied from the current settings, so later changes to the settings
            // do not alter sweeps already recorded.
            Sweep sweep = new Sweep
            {
                FMin = Doc.Settings.ScanMin,
                FMax = Doc.Settings.ScanMax,
                When = DateTime.Now,
                HardwareVersion = versionInfo,
                HardwareInternalSerial = internalSerial
            };
            Data.Sweeps.Add(sweep);
            return sweep;
        }
        #endregion

        #region Results Table Setup
        /// <summary>
        /// Set up the results tab
        /// </summary>
        public void SetupResultsTab()
        {
            // RTCellOK is replaced together with the columns. RowFor must add values in exactly
            // this column order, or the cells and their OK flags stop lining up.
            RTCellOK = new List<bool[]>();
            ResultsTab.Columns.Clear();
            // Fixed columns
            ResultsTab.Columns.Add(TimeColumnName, typeof(DateTime));
            ResultsTab.Columns.Add(TimeRelativeColumnName, typeof(int));
            // Grouped by parameter, the order is all wells for the first measurement, then all
            // wells for the next. Otherwise it is all measurements for the first well, then the
            // next well. Wells hidden by DisplayWells get no column.
            if (Doc.Settings.TableGroupByParameter)
            {
                int i = 0;
                foreach (Measurement.Measurement m in AllMeasurements)
                {
                    if (Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Table))
                    {
                        for (int w = 0; w < 8; w++)
                        {
                            if (!Doc.Settings.DisplayWells[w]) { continue; }
                            string s = m.ColumnName(w) + "\n" + m.TableUnits;
                            ResultsTab.Columns.Add(s, typeof(string));
                        }
                        i++;
                    }
                }
            }
            else
            {
                for (int w = 0; w < 8; w++)
                {
                    if (!Doc.Settings.DisplayWells[w]) { continue; }
                    int i = 0;
                    foreach (Measurement.Measurement m in AllMeasurements)
                    {
                        if (Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Table))
                        {
                            string s = m.ColumnName(w) + "\n" + m.TableUnits;
                            i++;
                            ResultsTab.Columns.Add(s, typeof(string));
                        }
                    }
                }
            }
            // Fixed columns
            ResultsTab.Columns.Add(CommentColumnName, typeof(string));
            ResultsTab.Columns.Add(RowCountColumnName, typeof(int));
        }
        /// <summary>
        /// Setup the results tab again and fill it
        /// </summary>
        void RedoResultsTab()
        {
            SetupResultsTab();
            // Rows are rebuilt only for sweeps with Include set, so table rows do not match
            // Data.Sweeps one for one. RowCount keeps each row's index into the sweep list.
            ResultsTab.Rows.Clear();
            foreach (Sweep s in Data.Sweeps)
            {
                if (!s.Include) { continue; }
                AddSweepToResultsTab(s, false);
            }
            NewResultsTab();
        }
        /// <summary>
        /// Make a row of data from a sweep
        /// </summary>
        /// <param name="sweep">sweep to make it from</param>
        /// <param name="cellOK">out output array, false if value should not be displayed</param>
        /// <returns>row data</returns>
        object[] RowFor(Sweep sweep, out bool[] cellOK)
        {
            List<object> ret = new List<object>();
            List<bool> valid = new List<bool>();
            // Fixed columns
            ret.Add(sweep.When);
            valid.Add(true);
            // Seconds are counted from the first sweep in the list, so a sweep that is earlier
            // than the first one gives a negative value.
            int secs = (Data.Sweeps.Count == 0) ? 0 : (int)sweep.When.Subtract(Data.Sweeps[0].When).TotalSeconds;
            ret.Add(secs);
            valid.Add(true);
            // Measurements
            if (Doc.Settings.TableGroupByParameter)
            {
                foreach (Measurement.Measurement m in AllMeasurements)
                {
                    if (!Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Table)) { continue; }
                    for (int w = 0; w < 8; ++w)
                    {
                        if (!Doc.Settings.DisplayWells[w]) { continue; }
                        Sweep.Well sw = sweep.Wells[w];
                        bool wellStatsOK = (sw != null && Doc.Settings.GOFOK(sw.Stats));
                        if (sw != null && sw.M != null)
                        {
                            bool usedInCalc;
                            // The value is worked out over the sweep's scan range narrowed to the
                            // analysis range. The lower bound is the larger of the two minimums
                            // and the upper bound is the smaller of the two maximums.
                            double d = m.ValueFor(Doc.Settings, sw, sw.M, Math.Max(sweep.FMin, Doc.Settings.AnalyseFMin), Math.Min(sweep.FMax, Doc.Settings.AnalyseFMax), out usedInCalc);
                            if (double.IsNaN(d))
                            {
                                ret.Add("N/A");
                                valid.Add(false);
                            }
                            else
                            {
                                ret.Add(m.FormatValueForTable(d));
                                // A value is shown as OK only if the well's goodness-of-fit passes
                                // and the measurement reports that it was used in the calculation.
                                valid.Add(wellStatsOK && usedInCalc);
                            }
                        }
                        else
                        {
                            // A well with no fitted model yet shows a dash and is marked OK, so
                            // unfitted cells are not flagged as bad.
                            ret.Add("—");
                            valid.Add(true);
                        }
                    }
                }
            }
            else
            {       // Group by Well
                for (int w = 0; w < 8; ++w)
                {
                    if (!Doc.Settings.DisplayWells[w]) { continue; }
                    Sweep.Well sw = sweep.Wells[w];
                    bool wellStatsOK = (sw != null && Doc.Settings.GOFOK(sw.Stats));
                    foreach (Measurement.Measurement m in AllMeasurements)
                    {
                        if (!Doc.Settings.ShowMeasurement(m, TQSettings.GTD.Table)) { continue; }
                        if (sw != null && sw.M != null)
                        {
                            bool usedInCalc;
                            double d = m.ValueFor(Doc.Settings, sw, sw.M, Math.Max(sweep.FMin, Doc.Settings.AnalyseFMin), Math.Min(sweep.FMax, Doc.Settings.AnalyseFMax), out usedInCalc);
                            if (double.IsNaN(d))
                            {
                                ret.Add("N/A");
                                valid.Add(false);
                            }
                            else
                            {
                                ret.Add(m.FormatValueForTable(d));
                                valid.Add(wellStatsOK && usedInCalc);
                            }
                        }
                        else
                        {
                            ret.Add("—");
                            valid.Add(true);
                        }
                    }
                }
            }
            // Fixed columns
            ret.Add(sweep.Comment);
            valid.Add(true);
            // This is the index in the full sweep list, not the row number in the table, because
            // sweeps that are not included are skipped.
            ret.Add(Data.Sweeps.IndexOf(sweep));
            valid.Add(true);
            cellOK = valid.ToArray();
            return ret.ToArray();
        }
        /// <summary>
        /// Turn a sweep into a row in the results table
        /// </summary>
        /// <param name="sweep">what to add</param>
        /// <param name="doDelegate">whether to notify that a result was added</param>
        void AddSweepToResultsTab(Sweep sweep, bool doDelegate)
        {
            if (!sweep.Include) { return; }
            bool[] cellsOK;
            ResultsTab.Rows.Add(RowFor(sweep, out cellsOK));
            int i = ResultsTab.Rows.Count - 1;
            // The row is stored on the sweep so that later partial and fit results can find and
            // update it in place.
            sweep.ResultsTabEntry = ResultsTab.Rows[i];
            RTCellOK.Add(cellsOK);
            // NewResultAdded runs only for a single new sweep. It is skipped during a full
            // rebuild, which raises NewResultsTab once instead.
            if (doDelegate) { NewResultAdded(sweep, ResultsTab.Rows[i]); }       // Do delegate
        }
        /// <summary>
        /// Do partial results display for this sweep
        /// </summary>
        /// <param name="sweep">sweep to display</param>
        public void SweepPartialResultsFunc(Sweep sweep)
        {
            // The data is marked as changed even if the sweep is not in the table.
            SetDirty(true);
            if (sweep.ResultsTabEntry == null) { return; }
            // The row may have gone because the table was rebuilt, in which case IndexOf returns
            // -1 and the update is skipped.
            int n = ResultsTab.Rows.IndexOf(sweep.ResultsTabEntry);
            if (n >= ResultsTab.Rows.Count || n < 0) { return; }
            bool[] cellOK;
            object[] x = RowFor(sweep, out cellOK);
            DataRow row = ResultsTab.Rows[n];
            RTCellOK[n] = cellOK;
            for (int i = 0; i < x.Length; i++) { row[i] = x[i]; }
        }
        #endregion
        #region Results Table Recalculation + Fill
        /// <summary>
        /// Recalculate and fill results table
        /// </summary>
        public void RecalculateAndRefill(bool discardExisting)
        {
            if (discardExisting)
            {
                StopFitting();
                foreach (Sweep s in Data.Sweeps)
                {
                    // Clearing each model makes RowFor show dashes until the sweep is fitted
                    // again. Every sweep is queued, and NextWork skips the ones that are not
                    // included.
                    foreach (var w in s.Wells) { w.M = null; }
                    PendingCalculations.Enqueue(s);
                }
            }
            RedoResultsTab();       // Redo results table
        }
        /// <summary>
        /// Callback when a new sweep has finished
        /// </summary>
        void SweepCompleteFunc(Sweep s)
        {
            // Include is set before the sweep is added, because AddSweepToResultsTab ignores
            // sweeps that are not included.
            s.Include = true;                           // Newly added sweep is always OK
            AddSweepToResultsTab(s, true);       // Add the new result to results tab
            PendingCalculations.Enqueue(s);      // Add this to the queue of things to do
        }
        /// <summary>
        /// Callback when a new sweep has been plotted and fitted
        /// </summary>
        /// <param name="sweep"></param>
        void SweepFitDoneFunc(Sweep sweep)
        {
            if (sweep.ResultsTabEntry == null) { return; }
            // Note - set sweep.ResultsTabEntry, *not* sweep.ResultsTabEntry.M, because data objects may get deleted
            bool[] cellOK;
            // The whole row is replaced in one assignment. RTCellOK uses the same index, so both
            // stay in step.
            object[] x = RowFor(sweep, out cellOK);
            int n = ResultsTab.Rows.IndexOf(sweep.ResultsTabEntry);
            if (n >= ResultsTab.Rows.Count || n < 0) { return; }
            RTCellOK[n] = cellOK;
            sweep.ResultsTabEntry.ItemArray = x;
        }
        #endregion

        #region Calculation and Curve Fitting

        void DoFittingForSweep(Sweep s)
        {
            Logger.Log("DoFittingForSweep start " + s.When.ToShortDateString() + " " + s.When.ToLongTimeString());
            foreach (Sweep.Well w in s.Wells)
            {
                // Empty wells are skipped and keep a null model, which RowFor shows as a dash.
                if (w == null || w.Readings.Count == 0) { continue; }
                w.M = Doc.CreateModel();
                // The model is created before estimating, so a well whose estimate fails keeps an
                // unfitted model with no fit run on it.
                if (w.M.EstimateParameters(w.Readings))
                {
                    // The estimates become the starting guesses for the fit.
                    foreach (Parameter p in w.M.Parameters.List) { p.Guess = p.Value; }
                    w.M.Parameters.ResetErrors();
                    w.M.Parameters.Valid = true;
                    LMFitter3 fitter = new LMFitter3();
                    // Two passes are run, first with the false flag and then with true, starting
                    // from the result of the first pass.
                    fitter.FitIt(w, false);
                    fitter.FitIt(w, true);
                }
            }
            Logger.Log("DoFittingForSweep done");
        }
        /// <summary>
        /// Get next sweep to act on
        /// </summary>
        /// <returns>next sweep to fit</returns>
        public Sweep NextWork()
        {
            while (PendingCalculations.Count > 0)
            {
                // Sweeps excluded while they were waiting are dropped here without being fitted.
                Sweep s = PendingCalculations.Dequeue();
                if (!s.Include) { continue; }
                return s;
            }
            return null;
        }
        /// <summary>
        /// Fit in background thread
        /// </summary>
        /// <param name="s">sweep to fit</param>
        public void DoTheFit(object s)
        {
            // FittingBusy is what StopFitting waits on. If the fit throws, the flag is never
            // cleared and StopFitting never returns.
            FittingBusy = true;
            DoFittingForSweep(s as Sweep);
            FittingBusy = false;
        }
        /// <summary>
        /// Fit in GUI thread
        /// </summary>
        /// <returns>sweep fitted</returns>
        public Sweep DoOneFit()
        {
            Sweep s = NextWork();
            if (s != null)
            {
                FittingBusy = true;
                DoFittingForSweep(s);
                FittingBusy = false;
            }
            return s;
        }
        #endregion

        #region Load and save


        /// <summary>
        /// Load sample data from the embedded resource file
        /// </summary>
        public void LoadSample()
        {
            New(false);
            List<SampleData> sampleData = SampleData.Samples;
            // Sample times run backwards from now in steps of 123 seconds, with the last sample
            // nearest to now. With 3 samples the offsets are -369, -246 and -123 seconds.
            int t = -sampleData.Count;
            foreach (SampleData d in sampleData)
            {
                Sweep s = new Sweep() { Comment = d.Name, FMin = d.FMin, FMax = d.FMax, When = DateTime.Now.AddSeconds(123 * t++), Include = true };
                for (int w = 0; w < 8; w++)
                {
                    // All 8 wells share the same readings list object.
                    s.Wells[w].Readings = d.Steps;
                }
                Data.Sweeps.Add(s);
            }
            Data.Notes = "Sample data";
            RecalculateAndRefill(true);
            SetDirty(false);
            CurrentFilename = null;
            FilenameChanged();
            NotesChanged();
            if (CheckOffset != null) { CheckOffset(); }
        }
        /// <summary>
        /// Load lots of sample data from the embedded resource file for memory debugging
        /// </summary>
        public void LotsOfFakeData()
        {
            // This repeats the sample set enough times to get just over 10000 sweeps. With 3
            // samples, n = 3334, giving 10002 sweeps.
            int n = 1 + (10000 / (SampleData.Samples.Count));
            New(false);
            List<SampleData> sampleData = SampleData.Samples;
            int t = -sampleData.Count * n;
            for (int i = 0; i < n; i++)
            {
                foreach (SampleData d in sampleData)
                {
                    Sweep s = new Sweep() { Comment = d.Name, FMin = d.FMin, FMax = d.FMax, When = DateTime.Now.AddSeconds(123 * t++), Include = true };
                    for (int w = 0; w < 8; w++)
                    {
                        s.Wells[w].Readings = d.Steps;
                    }
                    Data.Sweeps.Add(s);
                }
            }
            Data.Notes = "Lots of sample data";
            RecalculateAndRefill(true);
            SetDirty(false);
            CurrentFilename = null;
            FilenameChanged();
            NotesChanged();
        }
        /// <summary>
        /// Create a new, empty, dataset
        /// </summary>
        /// <param name="keepSettings">whether to keep existing settings or use defaults</param>
        public void New(bool keepSettings)
        {
            StopFitting();
            Data = new TQData();
            // With keepSettings false, the settings are reset from the defaults file, which also
            // rebuilds the measurement list.
            if (!keepSettings) { CreateNewSettings(); }
            SetDirty(false);
            RecalculateAndRefill(true);
            CurrentFilename = null;
            FilenameChanged();
            NotesChanged();
        }
        public void LoadTQFile(string filename, bool settingsOnly)
        {
            StopFitting();
            bool filenameText = false;
            RecentFiles.Add(filename);
            if (!settingsOnly)
            {
                // The data is loaded into a local first. If loading fails (null), an empty dataset
                // is used and no filename is shown.
                TQData d = TQData.LoadFromFile(filename);
                filenameText = (d != null);     // Show new filename if we are opening a file, not if we are appending data
                Data = d ?? new TQData();      // Read data first to avoid messing up doc on fail
            }
            // The settings are always read from the same archive. If reading fails, the defaults
            // are used.
            Settings = TQSettings.LoadFromZIP(filename);
            if (Settings == null)       // Fallback to defaults
            {
                CreateNewSettings();
            }
            else
            {
                SetupAllMeasurements();
            }
            RecalculateAndRefill(true);
            if (settingsOnly)
            { // Dirty
                // After loading settings only, the current data no longer matches its saved file,
                // so it is marked dirty.
                SetDirty(true);
            }
            else
            {
                CurrentFilename = (filenameText ? filename : null);
                SetDirty(false);
            }
            FilenameChanged();
            NotesChanged();
            if (CheckOffset != null) { CheckOffset(); }     // After settings changed, check
        }

        public void SaveTQFile(string filenameIn, bool settingsOnly)
        {
            // Write to a temporary file first, then move it to the user's chosen location
            string tempFile = filenameIn + ".temp";
            if (File.Exists(tempFile))
            {
                // A temp file left over from an earlier run is removed, so no old entries end up
                // in the new archive.
                File.Delete(tempFile);
            }
            if (!settingsOnly)
            {
                Data.SaveToZip(tempFile);
            }
            Settings.SaveToZip(tempFile);
            if (File.Exists(filenameIn))
            {
                // File.Move does not overwrite an existing file, so the target is deleted first.
                File.Delete(filenameIn);
            }
            File.Move(tempFile, filenameIn);
            if (settingsOnly) { return; }       // Don't update any of the following things which refer to a filename
            SetDirty(false);
            CurrentFilename = filenameIn;
            FilenameChanged();
            RecentFiles.Add(filenameIn);
        }
        #endregion

        #region Results Table Callbacks
        /// <summary>
        /// Things that need to be done when a sweep is removed
        /// </summary>
        /// <param name="sweep">what is being removed</param>
        public void RemoveSweep(Sweep sweep)
        {
            Data.Sweeps.Remove(sweep);
            // Only the sweep list changes here. The results table and the fit queue are left to
            // the SweepRemoved handler or to a later rebuild.
            if (SweepRemoved != null) { SweepRemoved(sweep); }
        }
        #endregion
    }
}
