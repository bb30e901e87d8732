/*
 * Watches the game's per-team free-kick counters in process memory and reacts when either one
 * changes since the last call. Read reads both 4-byte values at version-dependent addresses,
 * publishes them in AusgabeVariablen and closes the handle. For each team that changed, it may
 * post a foul template to the first IRC channel and may log a line. Finally it stores the new
 * value in the shared static counter.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ProcessMemoryReaderLib;
using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    public class Freistoß
    {
        /// <summary>
        /// Only element 0 is used, so the array must not be empty.
        /// </summary>
        private Process[] FifaProcess;
        private byte[] buffer;
        private int readBytes;
        /// <summary>
        /// Resolved once from the game version set when this instance is built.
        /// </summary>
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
        /// <summary>
        /// Latest values read; changes are judged against the static counters, not these fields.
        /// </summary>
        private int i_HeimFreistoß = 0;
        private int i_AuswFreistoß = 0;

        #region Constructor
        public Freistoß(Process[] process)
        {
            FifaProcess = process;
        }
        #endregion
        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Heimteam wieder.
        /// </summary>
        public static int i_HeimFreistoßDavor = 0;

        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Auswärtsteam wieder.
        /// </summary>
        public static int i_AuswFreistoßDavor = 0;

        #region Public Functions
        /// <summary>
        /// Die Freistoß werden aus dem FIFA-spielinternen Speicher ausgelesen.
        /// </summary>
        public void Read()
        {
            ProcessMemoryReader reader = new ProcessMemoryReader();

            reader.ReadProcess = FifaProcess[0];
            reader.OpenProcess();

            // Reads four bytes and converts them in machine byte order; the published strings
            // refresh on every call, whether or not anything changed.
            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_FreistoßHeim, 4, out readBytes);
            i_HeimFreistoß = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Freistoss_Heim = i_HeimFreistoß.ToString();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_FreistoßAusw, 4, out readBytes);
            i_AuswFreistoß = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Freistoss_Ausw = i_AuswFreistoß.ToString();
            reader.CloseHandle();

            // Any change triggers, including a drop: with the counter at 2, a read of 3 sends one
            // message and stores 3. The static counters start at 0 and are shared by every
            // instance, so a first read of a nonzero value already counts as a change.
            if (i_HeimFreistoß != i_HeimFreistoßDavor)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    // Uses the foul templates, slots 0 to 9. A loaded template has slot 0 filled,
                    // so this loop ends.
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeFouls[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    // Sends to myChannels[0] after VarErsetzten processes the template; the
                    // channel list needs at least one entry.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeFouls[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    // The log text is host, home team, home:away goals, away team, client, then
                    // the event; the goal strings are whatever AusgabeVariablen held, as Read does
                    // not set them.
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam gets a freekick!!!!");
                }

                // Stored whether or not streaming or logging ran, so only new changes are reported
                // next time.
                i_HeimFreistoßDavor = i_HeimFreistoß;
            }
            // The away side is checked independently with the same steps; both can fire in one
            // call, home first.
            if (i_AuswFreistoß != i_AuswFreistoßDavor)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayFouls[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayFouls[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam gets a freekick!!!!");
                }
                i_AuswFreistoßDavor = i_AuswFreistoß;
            }
        }
        #endregion
    }
}
