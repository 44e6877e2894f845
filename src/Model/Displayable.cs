using System;

namespace lanleRa.Model {
    /// <summary>
    /// Something that can be displayed in a table and/or chart, maybe more than once
    /// </summary>
    public class Displayable {
        public string Name = "<name>";
        public enum Axis { Left, Right }; // for chart display

        public string StoredUnits = "<units>"; // units stored in the XML file
        public string LinChartUnits {
            get {
                // With power 6 and stored "Hz" this gives "MHz" if the prefix table has 6; powers
                // with no letter show bare units.
                int iPower = StoredToLinGraphPower;
                if (SI.SIPrefixesToLetter.ContainsKey(iPower)) {
                    return SI.SIPrefixesToLetter[iPower] + StoredUnits;
                } else {
                    return StoredUnits;
                }
            }
        }// ChartUnits
        public string TableUnits {
            get {
                int iPower = StoredToTablePower;
                if (SI.SIPrefixesToLetter.ContainsKey(iPower)) {
                    return SI.SIPrefixesToLetter[iPower] + StoredUnits;
                } else {
                    return StoredUnits;
                }
            }// TableUnits
        }
        public string TableFormat = "F2"; // defaults to two decimal places when put in a table column

        /// <summary>
        /// ColumnName appends the one-based well number, so a trailing digit here would run into
        /// it.
        /// </summary>
        protected string _ColumnName = "<colname>"; // should not end with a number; always call for e.g. "St.Freq1" or "Gain2" or even "Accept1.5", don't add the +1
        public string ChartSeriesNameBase = "<sername>";
        /// <summary>
        /// Power 6 turns a stored 300000 Hz into 0.3 on the linear chart axis.
        /// </summary>
        public int StoredToLinGraphPower; // store in XML like 2 Hz, display 0.3 MHz in chart; divide by 10^power
        /// <summary>
        /// Power -3 turns a stored 3.3 A into 3300 shown in a mA column.
        /// </summary>
        public int StoredToTablePower { get; set; } // store in XML like 3.3 A, display 3300 mA in table; divide by 10^power
        public Axis WhichAxis;
        public virtual double Value { get; set; }
        public double GraphValue(bool lin) {
            if (lin) {
                return Value / Math.Pow(10, StoredToLinGraphPower); // bigger units so same number
            } else {
                // Log axes plot the stored value, so the power is ignored when lin is false.
                return Value; // same units so same value
            }// if
        }// GraphValue
        public double ToTable(double value) {
            return value / Math.Pow(10, StoredToTablePower); // bigger units so smaller number
        }// ToTableValue
        /// <summary>
        /// Inverse of ToTable, for turning an edited table value back to stored units.
        /// </summary>
        public double FromTable(double value) {
            return value * Math.Pow(10, StoredToTablePower);
        }// ToTableValue
        public double TableValue {
            get {
                return ToTable(Value);
            }
        }// TableValue
        public string FormatValueForTable(double v) {
            // NaN is shown as "?" rather than formatted.
            if (double.IsNaN(v)) {
                return "?";
            } else {
                return ToTable(v).ToString(TableFormat); // apply desired rounding
            }// if
        }// FormatValueForTable
        public string FormatValueForTable() {
            return FormatValueForTable(Value);
        }// FormatValueForTable
        public string ColumnName(int well0) {
            // well0 is zero-based; well 0 becomes column "Name1".
            return _ColumnName + (well0 + 1); // add suffix
        }// ColumnName
        public string ChartSeriesName(int well0) {
            return ChartSeriesNameBase + (well0 + 1); // add suffix
        }// ColumnName

        /// <summary>
        /// Copy everything but the displayed value
        /// </summary>
        /// <param name="o"></param>
        protected void CopyDisplayable(Displayable o) {
            Name = o.Name;
            _ColumnName = o._ColumnName;
            ChartSeriesNameBase = o.ChartSeriesNameBase;
            // Value is copied too, despite the summary above, and being virtual it may run a
            // subclass setter.
            Value = o.Value;
            TableFormat = o.TableFormat;
            StoredUnits = o.StoredUnits;
            StoredToLinGraphPower = o.StoredToLinGraphPower;
            StoredToTablePower = o.StoredToTablePower;
            WhichAxis = o.WhichAxis;
        }// CopyDisplayable

        protected Displayable(Displayable o) {
            CopyDisplayable(o);
        }// copy ctor

        public Displayable(string name, string storedUnits, string tableFormat) {
            Name = name;
            _ColumnName = name;
            ChartSeriesNameBase = name;
            StoredUnits = storedUnits;
            TableFormat = tableFormat;
            WhichAxis = Axis.Left;
        }// ctor
    }// Displayable
}
