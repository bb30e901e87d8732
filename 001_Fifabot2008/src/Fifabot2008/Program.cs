using System;
using System.Windows.Forms;

namespace Fifabot2008
{
    static class Program
    {
        /// <summary>
        /// Fifabot2008 Version
        /// </summary>
        public static string BotVersion = "2.0.1.0";
        /// <summary>
        /// This is the working directory at start-up, which need not be the executable's folder.
        /// </summary>
        public static string AppPath = Environment.CurrentDirectory;
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must be called before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FifabotStart());
            // The IRC and reader threads are foreground threads and would keep the process alive.
            Environment.Exit(0);
        }
    }
}
