using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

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
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Update))
            {
                zip.GetEntry(ZipEntryName)?.Delete();
                using (Stream s = zip.CreateEntry(ZipEntryName).Open())
                {
                    new XmlSerializer(typeof(TQData)).Serialize(s, this);
                }
            }
        }

        /// <summary>
        /// Read the data entry of an archive; null when it cannot be read
        /// </summary>
        public static TQData LoadFromFile(string file)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(file))
                {
                    ZipArchiveEntry entry = zip.GetEntry(ZipEntryName);
                    if (entry == null)
                    {
                        return null;
                    }
                    using (Stream s = entry.Open())
                    {
                        return (TQData)new XmlSerializer(typeof(TQData)).Deserialize(s);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Log("TQData.LoadFromFile: " + ex.Message);
                return null;
            }
        }
    }
}
