/*
 * Polls the running game's memory for each team's offside count and reacts when either count
 * differs from the last value seen. Read opens the process and reads two 4-byte integers at
 * addresses chosen for the game version. It publishes them as strings in AusgabeVariablen and
 * closes the handle. Then, for each changed count, it may post a random offside template to the
 * first IRC channel and may write a log line, and it stores the new value in the static
 * previous-value counter. Each call reacts only to changes since the previous call.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ProcessMemoryReaderLib;
using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    public class Abseits
    {
        /// <summary>
        /// Read uses only element 0, so the array must hold at least one process.
        /// </summary>
        private Process[] FifaProcess;
        private byte[] buffer;
        private int readBytes;
        /// <summary>
        /// Addresses are resolved from the game version current when this instance is created; a
        /// later version change does not reach an existing instance.
        /// </summary>
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
        /// <summary>
        /// Latest values read; the comparison is made against the static counters below, not
        /// against earlier values of these fields.
        /// </summary>
        private int i_HeimAbseits = 0;
        private int i_AuswAbseits = 0;

        #region Constructor
        public Abseits(Process[] process)
        {
            FifaProcess = process;
        }
        #endregion
        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Heimteam wieder.
        /// </summary>
        public static int i_HeimAbseitsDavor = 0;

        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Auswärtsteam wieder.
        /// </summary>
        public static int i_AuswAbseitsDavor = 0;

        #region Public Functions
        /// <summary>
        /// Die Abseits werden aus dem FIFA-spielinternen Speicher ausgelesen.
        /// </summary>
        public void Read()
        {
            ProcessMemoryReader reader = new ProcessMemoryReader();

            reader.ReadProcess = FifaProcess[0];
            reader.OpenProcess();

            // Each count is four bytes at a fixed address, converted to an Int32 in the machine's
            // byte order; the published string refreshes on every call, changed or not.
            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_AbseitsHeim, 4, out readBytes);
            i_HeimAbseits = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Abseits_Heim = i_HeimAbseits.ToString();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_AbseitsAusw, 4, out readBytes);
            i_AuswAbseits = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Abseits_Ausw = i_AuswAbseits.ToString();
            // The handle is closed before any announcing, so the template and IRC steps run
            // without it open.
            reader.CloseHandle();

            // Any difference, up or down, counts as an event: with the counter at 0, a read of 1
            // announces once and stores 1, and later reads of 1 stay silent until the value moves
            // again. The counters are static, so all instances share them.
            if (i_HeimAbseits != i_HeimAbseitsDavor)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    // Next(0, 10) picks slots 0 to 9. A loaded template has slot 0 filled, so
                    // this loop ends.
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeOffside[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    // The chosen template goes through TemplateReader.VarErsetzten before being
                    // sent to the channel at index 0 of IrcSettings.myChannels, so that list must
                    // not be empty.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeOffside[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    // The line joins host, home team, score as home:away, away team and client,
                    // for example "H A 1:0 B C|| The hometeam is offside!!!!"; the score strings
                    // are whatever AusgabeVariablen last held, since Read does not set them.
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam is offside!!!!");
                }
                // Updated even when neither streaming nor logging is on, so turning one on later
                // does not replay old changes.
                i_HeimAbseitsDavor = i_HeimAbseits;
            }
            // The away count follows the same steps against its own counter; both branches can run
            // in one call, home first.
            if (i_AuswAbseits != i_AuswAbseitsDavor)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random r = new Random();
                    int i_Template = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayOffside[i_Template] == "")
                    {
                        i_Template = r.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayOffside[i_Template]));
                }

                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam is offside!!!!");

                }
                i_AuswAbseitsDavor = i_AuswAbseits;
            }
        }
        #endregion
    }
}
