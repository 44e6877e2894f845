/*
 * Holds a space-separated hardware description in Details and splits it on each access. The first
 * word is the Name, the second is parsed as the integer Code, and the third is the Hardware. A
 * missing word yields "?", and a missing or non-numeric code yields -1, e.g. "A 17" gives Name
 * "A", Code 17 and Hardware "?".
 */
using System;
using System.Xml.Serialization;

namespace lanleRa
{
    [Serializable()]
    public class HWVersion
    {
        public string Details;

        public HWVersion()
        {

        }
        public HWVersion(string text)
        {
            Details = text;
        }

        private string Split(int n)
        {
            string[] parts = Details.Split(new char[] { ' ' });
            if (parts.Length <= n) { return "?"; }
            return parts[n];
        }
        [XmlIgnore]
        public string Name { get { return Split(0); } }
        [XmlIgnore]
        public int Code { get { int i;  if (int.TryParse(Split(1), out i)) { return i; } return -1; } }
        public string Hardware { get { return Split(2); } }

        /// <summary>
        /// Version thresholds stored as constants.
        /// </summary>
        public const int MinFWVersion21 = 8;
        public const int MinBiasControlVersion = 16;
        public const int MinFWVersion22 = 16;
        public const int MinVersionWithRowSelect = 17;
    }
}
