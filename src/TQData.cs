using System.Collections.Generic;

namespace lanleRa
{
    /// <summary>
    /// The data of a document: its sweeps and notes. Saved as the data entry of a .tq archive.
    /// </summary>
    public class TQData
    {
        /// <summary>
        /// Name of the data entry in a .tq archive
        /// </summary>
        public const string ZipEntryName = "data.xml";

        public List<Sweep> Sweeps = new List<Sweep>();
        public string Notes = "";

        /// <summary>
        /// A snapshot that later changes to this object do not reach (the sweep objects are shared)
        /// </summary>
        public TQData Clone()
        {
            return new TQData() { Sweeps = new List<Sweep>(Sweeps), Notes = Notes };
        }

        /// <summary>
        /// Write the data entry into the archive, creating the archive if needed
        /// </summary>
        public void SaveToZip(string file)
        {
            Helper.SaveToZip(file, ZipEntryName, this);
        }

        /// <summary>
        /// Read the data entry of an archive; null when it cannot be read
        /// </summary>
        public static TQData LoadFromFile(string file)
        {
            return Helper.LoadFromZip<TQData>(file, ZipEntryName);
        }
    }
}
