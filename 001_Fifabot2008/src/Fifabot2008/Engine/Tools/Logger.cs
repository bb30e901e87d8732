using System;
using System.IO;

namespace Fifabot2008.Engine.Tools
{
    /// <summary>
    /// Writes match events to one log file per match, named after both players and the start time.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Der StreamWriter für das Speichern der Loginformationen.
        /// </summary>
        private StreamWriter myLogger;

        /// <summary>
        /// Diese Variable gibt an, ob das Logging aktiv ist.
        /// </summary>
        private bool Logging = false;

        /// <summary>
        /// Der Constructor
        /// </summary>
        public Logger()
        {
            // Creates the Logs folder on first use.
            if (!Directory.Exists(Program.AppPath + @"\Logs"))
                Directory.CreateDirectory(Program.AppPath + @"\Logs");

            // Replaces characters that are not allowed or are awkward in file names with "_". Host
            // must already be set when the logger is created.
            string host = Reading.AusgabeVariablen.Host.Replace("|", "_");
            host = host.Replace("`", "_");
            host = host.Replace("´", "_");
            host = host.Replace("\"", "_");
            host = host.Replace("°", "_");
            host = host.Replace("$", "_");
            host = host.Replace("§", "_");
            host = host.Replace("#", "_");
            host = host.Replace("/", "_");
            host = host.Replace(@"\", "_");
            host = host.Replace("&", "_");
            host = host.Replace("*", "_");
            host = host.Replace("'", "_");
            host = host.Replace("<", "_");
            host = host.Replace(">", "_");
            host = host.Replace(":", "_");
            host = host.Replace("?", "_");

            // Client is cleaned with the same character list as host.
            string client = Reading.AusgabeVariablen.Client.Replace("|", "_");
            client = client.Replace("`", "_");
            client = client.Replace("´", "_");
            client = client.Replace("\"", "_");
            client = client.Replace("°", "_");
            client = client.Replace("$", "_");
            client = client.Replace("§", "_");
            client = client.Replace("#", "_");
            client = client.Replace("/", "_");
            client = client.Replace(@"\", "_");
            client = client.Replace("&", "_");
            client = client.Replace("*", "_");
            client = client.Replace("'", "_");
            client = client.Replace("<", "_");
            client = client.Replace(">", "_");
            client = client.Replace(":", "_");
            client = client.Replace("?", "_");

            // The name has hour, minute and second but no date, for example l_A_vs_B_9_5_7.log.
            // The parts have no leading zeros and come from one reading of the clock.
            DateTime now = DateTime.Now;
            myLogger = new StreamWriter(Program.AppPath + @"\Logs\l_" + host + "_vs_" + client + "_" + now.Hour + "_" + now.Minute + "_" + now.Second + ".log");

            // Writes are ignored until the file is open and after CloseStream.
            Logging = true;
        }

        /// <summary>
        /// Diese Funktion schreibt die Eingabe mit Datum in die Logdatei.
        /// </summary>
        /// <param name="Line"></param>
        public void LogLine(String Line)
        {
            if (Logging)
            {
                // The time uses the same unpadded format, for example 9:05:07 is written as
                // "9:5:7", read from the clock once.
                DateTime now = DateTime.Now;
                myLogger.WriteLine(now.Hour + ":" + now.Minute + ":" + now.Second + " || " + Line);
                // Flushed on every line, so the file stays current if the program stops.
                myLogger.Flush();
            }
        }

        /// <summary>
        /// Writes the line as it is, with no timestamp.
        /// </summary>
        public void LogSpecialLine(String Line)
        {
            if (Logging)
            {
                myLogger.WriteLine(Line);
                myLogger.Flush();
            }
        }

        /// <summary>
        /// Diese Funktion schließt den StreamWriter, sodass alle Daten überschrieben ins File geschrieben werden.
        /// </summary>
        public void CloseStream()
        {
            // Cleared first, so later LogLine calls do not write to the closed writer.
            Logging = false;
            myLogger.Flush();
            myLogger.Close();
        }
    }
}
