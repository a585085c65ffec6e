/*
 * Starts the Windows Forms application, passing the first command-line argument, or an empty
 * string when there is none, to MainForm as the file to open, and offers trace helpers that write
 * through Debug.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CyviRo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Both settings must be made before any window is created, so they come before
            // MainForm is built.
            Application.SetCompatibleTextRenderingDefault(false);
            // Any arguments after the first are ignored.
            string file = (args.Length > 0) ? args[0] : String.Empty;
            Application.Run(new MainForm(file));
        }

        // Trace output; it goes through Debug, so a release build prints nothing
        public static void Enter(string s)
        {
            Debug.WriteLine("Enter " + s);
        }
        public static void Exit(string s)
        {
            Debug.WriteLine("Exit " + s);
        }
        public static void DebugWriteLine()
        {
            Debug.WriteLine(String.Empty);
        }
        public static void DebugWriteLine(string s)
        {
            Debug.WriteLine(s);
        }
        public static void DebugWriteLine(string format, params object[] args)
        {
            Debug.WriteLine(string.Format(format, args));
        }
        public static void DebugWrite(string s)
        {
            Debug.Write(s);
        }
    }
}
