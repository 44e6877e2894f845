using System;
using System.IO;
using System.Threading;

namespace lanleRa
{
    /// <summary>
    /// A simple threadsafe single file logger
    /// </summary>
    static class Logger
    {

        /// <summary>
        /// Nulled on close, so every writer checks it for null inside the lock.
        /// </summary>
        static StreamWriter F;
        static readonly object FLock = new object();
        static bool Done = true;

        /// <summary>
        /// Thread that flushes every second
        /// </summary>
        static void Flusher()
        {
            while (true)
            {
                Thread.Sleep(1000);
                // Close sets Done, so the flusher stops within about a second instead of flushing
                // a closed writer.
                if (Done || F == null)
                {
                    break;
                }
                lock (FLock)
                {
                    if (F != null)
                    {
                        F.Flush();
                    }
                }// lock
            }// forever
        }// Flusher

        /// <summary>
        /// Open a log file
        /// </summary>
        /// <param name="filename">Full path</param>
        public static void Open(string filename)
        {
            // Set before the flusher starts, otherwise it could see the old true value and exit at
            // once.
            Done = false;
            // File.CreateText truncates any existing log with the same name.
            F = File.CreateText(filename);

            // kick off the flusher
            (new Thread(Flusher) { Name = "Log flusher" }).Start();

            DateTime T = DateTime.Now;
            Log("Log file created " + T.ToLongDateString() + " : " + T.ToLongTimeString());
            Separator();
        }// Open

        /// <summary>
        /// Add a dashed line
        /// </summary>
        public static void Separator()
        {
            Log("-------------------------------------------------------------------", false);
        }// Separator

        /// <summary>
        /// Add a file's contents
        /// </summary>
        /// <param name="filename"></param>
        public static void Include(string filename)
        {
            if (F == null)
            {
                // Nothing is logged until Open has been called, so a missing file is not reported
                // either.
                return; // fail silently
            }
            if (File.Exists(filename) == false)
            {
                Log(filename + " does not exist"); // and log to say so
                return;
            }
            Log("Contents of " + filename);
            using (StreamReader SR = File.OpenText(filename))
            {
                while (true)
                {
                    string sLine = SR.ReadLine();
                    if (sLine == null)
                    {
                        break;
                    }
                    // Included lines get no timestamp so the file's text appears as it stands.
                    Log(sLine, false);
                }// forever
            }// using SR
        }// Include

        /// <summary>
        /// Add a timestamped message
        /// </summary>
        /// <param name="line"></param>
        public static void Log(string line, bool timestamp)
        {
            if (F == null)
            {
                return; // fail silently
            }
            string stamp;
            if (timestamp)
            {
                DateTime T = DateTime.Now;
                // Gives e.g. "[14:05:09.007]"; D3 pads milliseconds to three digits so columns
                // line up.
                stamp = "[" + T.ToString("HH:mm:ss") + "." + T.Millisecond.ToString("D3") + "]";
            }
            else
            {
                // The single space added below still separates the empty stamp from the text.
                stamp = ""; // minor space
            }// if
            lock (FLock)
            {
                if (F != null)
                {
                    F.WriteLine(stamp + " " + line);
                }// if
            }// lock
        }// Log

        public static void Log(string line)
        {
            Log(line, true);
        }// Log

        /// <summary>
        /// Close the file
        /// </summary>
        public static void Close()
        {
            lock (FLock)
            {
                if (F != null)
                {
                    // Set inside the lock, with F cleared, so a flush or log waiting on it finds
                    // no writer after this block.
                    Done = true;
                    F.Close();
                    F = null;
                }
            }// lock
        }// Close
    }// Log
}// namespace
