using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace lanleRa {
    /// <summary>
    /// Keeps track of and saves the most recently used filenames
    /// </summary>
    /// <remarks>These are saved to the user's profile folder</remarks>
    class RecentFiles {
        /// <summary>
        /// Add trims the list to this many entries, newest first.
        /// </summary>
        const int kLimit = 8;

        List<string> RecentFilesList; // each one is a full path

        public List<string> List {
            get {
                return RecentFilesList;
            }
        }

        /// <summary>
        /// Calculate the filename to save user's settings to
        /// </summary>
        /// <returns></returns>
        string Filename() {
            // Creates the folder if needed, so this can throw on a profile without write access.
            string sDataDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"MisaTro\lanleRa");
            if (Directory.Exists(sDataDir) == false) {
                Directory.CreateDirectory(sDataDir);
            }// if

            return sDataDir + Path.DirectorySeparatorChar + "Recent.xml"; // like ...\AppData\Roaming\MisaTro\lanleRa\Recent.xml
        }// Filepath

        void Save() {
            string sFilename = Filename();

            DirectoryInfo D = (new FileInfo(sFilename)).Directory;
            if (D.Exists == false) {
                D.Create();
            }// if

            XmlWriterSettings S = new XmlWriterSettings();
            S.Indent = true;
            S.NewLineOnAttributes = true;
            using (XmlWriter W = XmlWriter.Create(sFilename, S)) {
                XmlSerializer XS = new XmlSerializer(typeof(List<string>));
                XS.Serialize(W, RecentFilesList);
                W.Close();
            }// using XW
        }// Save

        /// <summary>
        /// Puts the file at the front of the list, saves the list to disk
        /// </summary>
        /// <param name="filename"></param>
        public void Add(string filename) {
            // Removing first keeps each path only once; matching is exact and case-sensitive.
            RecentFilesList.Remove(filename);
            RecentFilesList.Insert(0, filename);
            if (RecentFilesList.Count > kLimit) {
                // With 9 entries this removes 1 item starting at index 8, leaving the eight
                // newest.
                RecentFilesList.RemoveRange(kLimit, RecentFilesList.Count - kLimit); // from 8, this many more
            }// if
            // Every Add rewrites the whole file, so the saved list always matches memory.
            Save();
        }// Add

        void Load() {
            string sFilename = Filename();
            if (File.Exists(sFilename) == false) {
                // A first run has no file yet, so an empty list is the normal state.
                RecentFilesList = new List<string>(); // not quite a failure!
                return;
            }// if

            try {
                XmlReaderSettings S = new XmlReaderSettings();
                S.IgnoreComments = true;
                S.IgnoreWhitespace = true;
                using (XmlReader R = XmlReader.Create(sFilename, S)) {
                    XmlSerializer XS = new XmlSerializer(typeof(List<string>));
                    RecentFilesList = (List<string>)XS.Deserialize(R);
                    R.Close();
                }// using
            }
            catch {
                RecentFilesList = new List<string>();
                return;
            }
        }// Load

        /// <summary>
        /// Load the list from disk at start-up
        /// </summary>
        public RecentFiles() {
            // List is never null after construction, whether or not the file loaded.
            Load();
        }// new
    }
}
