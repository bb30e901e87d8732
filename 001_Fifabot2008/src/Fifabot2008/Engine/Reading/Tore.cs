/*
 * Detects goals by reading each team's goal count from the game's memory. On any change since the
 * previous call, it looks up the scorer's name, may announce the goal in the first IRC channel and
 * may log it. Read keeps the process handle open through both comparisons, because the scorer ID
 * is read only when a count changed, and closes it at the end. The goal strings it publishes in
 * AusgabeVariablen are the ones the other readers put into their log lines.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ProcessMemoryReaderLib;
using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    public class Tore
    {
        private Process[] FifaProcess;
        private byte[] buffer;
        private int readBytes;
        /// <summary>
        /// Used only to turn a scorer ID into a name through the player data file.
        /// </summary>
        private Datenbank myDB = new Datenbank();
        /// <summary>
        /// Addresses are fixed by the game version current at construction.
        /// </summary>
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
        private int i_HeimTor = 0;
        private int i_AuswTor = 0;

        #region Constructor
        public Tore(Process[] process)
        {
            FifaProcess = process;
        }
        #endregion
        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Heimteam wieder.
        /// </summary>
        public static int i_HeimTorDavor = 0;

        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Auswärtsteam wieder.
        /// </summary>
        public static int i_AuswTorDavor = 0;

        #region Public Functions
        /// <summary>
        /// Die Tore werden aus dem FIFA-spielinternen Speicher ausgelesen.
        /// </summary>
        public void Read()
        {
            ProcessMemoryReader reader = new ProcessMemoryReader();

            reader.ReadProcess = FifaProcess[0];
            reader.OpenProcess();

            // Four-byte counts are converted in machine byte order; Tore_Heim and Tore_Ausw
            // refresh on every call.
            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_HeimTore, 4, out readBytes);
            i_HeimTor = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Tore_Heim = i_HeimTor.ToString();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_AuswTore, 4, out readBytes);
            i_AuswTor = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Tore_Ausw = i_AuswTor.ToString();

            // Any change, up or down, counts: with the counter at 0, a read of 1 announces one
            // goal and stores 1. The static counters start at 0 and are shared by all instances.
            if (i_HeimTor != i_HeimTorDavor)
            {
                // One scorer address serves both teams. Its ID is converted to text and looked up,
                // and an unknown ID gives "Error!" as the name. Torschuetze is set before
                // VarErsetzten runs and before the log line is built.
                buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_Torschütze, 4, out readBytes);
                int i_TorschützenID = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Torschuetze = myDB.GetSpieler(i_TorschützenID.ToString());

                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    // Slots 0 to 9. A loaded template has slot 0 filled, so this loop ends.
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeGoal[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    // Sent to myChannels[0], which must exist.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeGoal[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    // The score here already includes the new goal, since Tore_Heim and Tore_Ausw
                    // were set above; for example, 0:0 becoming 1:0 logs "1:0".
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam has scored!!!!");

                }
                // Stored even with streaming and logging off, so the same goal is not reported
                // twice.
                i_HeimTorDavor = i_HeimTor;
            }
            // If both counts changed in one call, both branches run, home first, and each reads
            // the scorer address again.
            if (i_AuswTor != i_AuswTorDavor)
            {
                buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_Torschütze, 4, out readBytes);
                int i_TorschützenID = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Torschuetze = myDB.GetSpieler(i_TorschützenID.ToString());

                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayGoal[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayGoal[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam has scored!!!!");
                }

                i_AuswTorDavor = i_AuswTor;
            }
            // Closed only here, because the scorer reads above need the open handle.
            reader.CloseHandle();
        }
        #endregion
    }
}
