using System;
using System.Windows.Forms;
using Viewer.Engine.Reading;

namespace Viewer
{
    static class Program
    {
        /// <summary>
        /// Viewer.exe DEMOFILE: replays the demo file recorded by Fifabot2008.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                Variablen.s_DemoFile = args[0];

            Application.EnableVisualStyles();
            // The constructor runs the render loop until the window closes.
            new StartForm();
        }
    }
}
