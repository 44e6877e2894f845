using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace lanleRa.Model
{
    /// <summary>
    /// SI prefixes: formatting numbers with a prefix letter and reading them back.
    /// </summary>
    public static class SI
    {
        /// <summary>
        /// Power of ten to prefix letter; powers without a letter (such as 0) are absent.
        /// </summary>
        public static readonly Dictionary<int, string> SIPrefixesToLetter = new Dictionary<int, string>()
        {
            { -15, "f" }, { -12, "p" }, { -9, "n" }, { -6, "µ" }, { -3, "m" },
            { 3, "k" }, { 6, "M" }, { 9, "G" }, { 12, "T" }, { 15, "P" }
        };

        /// <summary>
        /// Format with a prefix letter, e.g. 1e4 gives "10k" and 2.5e-9 gives "2.5n".
        /// </summary>
        public static string FormatSI(double v)
        {
            if (v == 0 || double.IsNaN(v) || double.IsInfinity(v))
            {
                return v.ToString(CultureInfo.CurrentCulture);
            }
            int power = 3 * (int)Math.Floor(Math.Log10(Math.Abs(v)) / 3);
            if (power == 0 || !SIPrefixesToLetter.ContainsKey(power))
            {
                return v.ToString("G4", CultureInfo.CurrentCulture);
            }
            return (v / Math.Pow(10, power)).ToString("G4", CultureInfo.CurrentCulture) + SIPrefixesToLetter[power];
        }

        /// <summary>
        /// Read the box's text as a number with an optional prefix letter; false (and the box
        /// focused) for text that is no number.
        /// </summary>
        public static bool InterpretSI(ComboBox cb, out double v)
        {
            string text = cb.Text.Trim();
            int power = 0;
            foreach (KeyValuePair<int, string> kv in SIPrefixesToLetter)
            {
                if (text.EndsWith(kv.Value, StringComparison.Ordinal))
                {
                    power = kv.Key;
                    text = text.Substring(0, text.Length - kv.Value.Length).Trim();
                    break;
                }
            }
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
            {
                cb.Focus();
                return false;
            }
            v *= Math.Pow(10, power);
            return true;
        }
    }
}
