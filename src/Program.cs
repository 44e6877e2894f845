using System;
using System.Windows.Forms;

namespace lanleRa
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the main window, opening the file given on the command line
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forms.Form1(args.Length > 0 ? args[0] : null));
        }
    }
}
