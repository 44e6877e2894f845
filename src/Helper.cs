/*
 * Static helpers for a Windows Forms program: number text formatting, chart axes and image export,
 * a version string, axis range rounding, time units, grid click-to-edit, serial-port closing, font
 * fitting, and XML objects kept in zip entries. The methods share no state and can be called in
 * any order. Only the serial-port close runs on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;


namespace lanleRa
{
    static class Helper
    {        
        /// <summary>
        /// Decimals are sf minus log10 of v, truncated and floored at zero, and NaN shows as "?".
        /// For v = 0.01234 and sf = 3, 3 + 1.91 = 4.91 gives "F4", so "0.0123"; v = 123.4 gives
        /// 0.91, so "123".
        /// </summary>
        public static string SigFig(double v, int sf)
        {
            if(double.IsNaN(v))
                return "?";
            int n = (int)(sf - Math.Log10(v));
            if (n < 0)
                n = 0;

            return v.ToString("F" + n);
        }

        public static float DPI(Control c)
        {
            using (Graphics g = c.CreateGraphics())
            {
                return g.DpiX;
            }
        }

        /// <summary>
        /// Decimals are 1.999 minus log10 of f, truncated, and never fewer than one. f = 0.05 gives
        /// 3.3, so "0.050"; f = 1000 gives -1.001, raised to 1, so "1000.0".
        /// </summary>
        public static string FrequencyRounder(double f)
        {
            double v = Math.Log10(f);
            int n = (int)Math.Max(1, 1.999 - v);
            return f.ToString("F" + n);
        }

       

        public static void SaveGraph(Chart chart, string filename, bool png)
        {
            try
            {
                // Failures show a message box instead of reaching the caller; when png is false
                // the image is written as EMF dual.
                chart.SaveImage(filename, png ? ChartImageFormat.Png : ChartImageFormat.EmfDual);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving image.\r\n\r\n" + ex.Message, "lanleRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static string VerString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("v");
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            sb.Append(v.Major.ToString());
            sb.Append(".");
            sb.Append(v.Minor.ToString());
            sb.Append(".");
            sb.Append(v.Build.ToString());
            if (v.Revision != 0)
            {
                sb.Append(".");
                sb.Append(v.Revision.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Widens v1..v2 outwards to multiples of a power of ten. The step is the power at or below
        /// |v2|, or, when v1 is negative, the larger of that and the one for |v1|; a nonnegative v1
        /// becomes 0. For -230..47 the step is 100, giving -300..100; for 3..47 it is 10, giving
        /// 0..50.
        /// </summary>
        public static void ScaleRound(ref double v1, ref double v2)
        {
            bool v1positive = v1 >= 0;
            double l1 = Math.Log10(Math.Abs(v1));
            double r1 = Math.Pow(10.0, Math.Floor(l1));

            double l2 = Math.Log10(Math.Abs(v2));
            double r2 = Math.Pow(10.0, Math.Floor(l2));

            double round = v1positive ? r2 : Math.Max(r1, r2);

            // A zero v2 with a nonnegative v1 gives Log10 of -infinity and a step of 0, and the
            // values are then left unchanged.
            if (round == 0)
                return;

            double a1, a2;
            a1 = v1positive ? 0 : round * Math.Floor(v1 / round);
            // The added 0.001 pushes a v2 already on a multiple one step higher: 50 with a step of
            // 10 becomes 60.
            a2 = round * Math.Ceiling((v2 /round) + 0.001);

            v1 = a1;
            v2 = a2;
        }

        /// <summary>
        /// Expresses seconds as a whole number of the largest unit that divides them exactly: 7200
        /// gives 2 Hours, 90 gives 90 Seconds, and 0 gives 0 Days because zero divides every unit.
        /// </summary>
        public class NiceTime
        {
            public enum TimeUnits { Seconds, Minutes, Hours, Days }

            public TimeUnits Units;
            public int Amount;

            public NiceTime(int secs)
            {
                if (secs % 86400 == 0)
                {
                    Units = TimeUnits.Days;
                    Amount = secs / 86400;
                    return;
                }
                if (secs % 3600 == 0)
                {
                    Units = TimeUnits.Hours;
                    Amount = secs / 3600;
                    return;
                }
                if (secs % 60 == 0)
                {
                    Units = TimeUnits.Minutes;
                    Amount = secs / 60;
                    return;
                }
                Units = TimeUnits.Seconds;
                Amount = secs;
                return;
            }

        }

        /// <summary>
        /// Makes a base-10 log axis from 1e4 to 1e6 with one label per decade from 1e-50 to 1e50.
        /// Each label spans half a decade either side of exponent n, so it is centred on that power
        /// of ten.
        /// </summary>
        public static void SIAxis(System.Windows.Forms.DataVisualization.Charting.Axis ax)
        {
            ax.IsLogarithmic = true;
            ax.Minimum = 10000;
            ax.Maximum = 1e6;
            ax.LogarithmBase = 10;
            ax.CustomLabels.Clear();



            for (int n = -50; n <= 50; n++)
            {
                ax.CustomLabels.Add(n - 0.5, n + 0.5, Model.SI.FormatSI(Math.Pow(10, n)));
            }

            ax.Interval = 0;
            ax.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            
        }

        /// <summary>
        /// Only the interval settings change here; log scaling, range and labels set by SIAxis stay
        /// on the axis.
        /// </summary>
        public static void RegularAxis(System.Windows.Forms.DataVisualization.Charting.Axis ax)
        {
            
            ax.Interval = 0;
           
            ax.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            
        }

        /// <summary>
        /// Opens the current cell for editing and puts the caret where the mouse is instead of
        /// selecting all the text. Senders that are not grids, and read-only cells, are ignored.
        /// </summary>
        public static void dgv_ClickToEdit(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null)
                return;
            if (dgv.CurrentCell.ReadOnly)
                return;

            dgv.BeginEdit(false);

            if (dgv.EditingControl is TextBoxBase)
            {
                TextBoxBase txt = (TextBoxBase)dgv.EditingControl;
                txt.SelectionStart = txt.GetCharIndexFromPosition(dgv.EditingControl.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Waits at most 500 ms for the close; if Close blocks longer, this returns while the named
        /// thread keeps trying.
        /// </summary>
        public static void SerialPortCloser(SerialPort sp)
        {
            //close the port on a thread so if it hangs we're ok.
            Thread closeThread = new Thread(Closer);
            closeThread.Name = "Serial Port Closer " + sp.PortName;
            closeThread.Start(sp);
            closeThread.Join(500);
        }

        /// <summary>
        /// Any exception from Close is swallowed.
        /// </summary>
        private static void Closer(object o)
        {
            SerialPort sp = o as SerialPort;
            if (sp == null)
                return;
            try
            {
                sp.Close();
            }
            catch
            {

            }
        }


        /// <summary>
        /// Tries sizes from MaxFontSize down to MinFontSize and returns the first at which every
        /// string measures strictly smaller than Fit in both width and height, after rounding to
        /// whole pixels. For example, a width of 99.6 rounds to 100 and fails a Fit width of 100.
        /// maxWidth holds the widest width measured at the last size tried, or 1 when nothing was
        /// measured.
        /// </summary>
        public static Font GetAdjustedFont(Graphics GraphicRef, IEnumerable<string> GraphicStrings,
            Font OriginalFont, Size Fit, int MaxFontSize, int MinFontSize, out int maxWidth, bool SmallestOnFail)
        {
            maxWidth = 1;

            for (int AdjustedSize = MaxFontSize; AdjustedSize >= MinFontSize; AdjustedSize--)
            {
                Font TestFont = new Font(OriginalFont.Name, AdjustedSize, OriginalFont.Style);
                bool ok = true;
                maxWidth = 1;
                foreach (string s in GraphicStrings)
                {
                    SizeF current = GraphicRef.MeasureString(s, TestFont);
                    if (current.Width > maxWidth)
                        maxWidth = (int)current.Width;
                    if (Fit.Width <= Convert.ToInt32(current.Width) || Fit.Height <= Convert.ToInt32(current.Height))
                    {
                        ok = false;
                        break; 
                    }
                }

                if (ok)
                    return TestFont;
                TestFont.Dispose();
            }

            // When no size fits, SmallestOnFail gives a new font at MinFontSize; otherwise
            // OriginalFont itself is handed back.
            if (!SmallestOnFail)
                return OriginalFont;
            else
                return new Font(OriginalFont.Name, MinFontSize, OriginalFont.Style);

        }

        /// <summary>
        /// Writes o as XML into the named entry of a zip archive, replacing the entry and creating
        /// the archive if needed
        /// </summary>
        public static void SaveToZip(string file, string entryName, object o)
        {
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Update))
            {
                // The old entry is deleted first because CreateEntry would otherwise add a second
                // entry with the same name.
                zip.GetEntry(entryName)?.Delete();
                using (Stream s = zip.CreateEntry(entryName).Open())
                {
                    new XmlSerializer(o.GetType()).Serialize(s, o);
                }
            }
        }

        /// <summary>
        /// The named entry of a zip archive read as XML; null when it is absent or cannot be read
        /// </summary>
        public static T LoadFromZip<T>(string file, string entryName) where T : class
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(file))
                {
                    ZipArchiveEntry entry = zip.GetEntry(entryName);
                    if (entry == null)
                    {
                        return null;
                    }
                    using (Stream s = entry.Open())
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(s);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("LoadFromZip " + entryName + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The box's text as a number; false, and the box focused, for text that is no number
        /// </summary>
        public static bool ReadDouble(TextBox t, out double v)
        {
            // On failure TryParse leaves v at 0, and the box takes focus so the user can correct
            // it; parsing follows the current culture.
            if (double.TryParse(t.Text, out v))
            {
                return true;
            }
            t.Focus();
            return false;
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T tmp = a;
            a = b;
            b = tmp;
        }
    }
}
