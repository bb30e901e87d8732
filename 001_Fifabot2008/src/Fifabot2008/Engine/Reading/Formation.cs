/*
 * Reads the home and away formation ids from the game's memory, turns each into a formation name
 * through the database, and compares it with the name held in AusgabeVariablen. When a name
 * differs, the stored name is replaced, then the change is sent to the channel if streaming is on
 * and logged if logging is on. Whatever last wrote those shared names decides whether a read
 * counts as a change.
 */
using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Reads both teams' formations and announces each change against the formation names that
    /// Zeit stored at kick-off.
    /// </summary>
    public class Formation
    {
        private Process[] FifaProcess;
        private byte[] buffer;
        private int readBytes;
        private Datenbank myDB = new Datenbank();
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);

        #region Constructor
        public Formation(Process[] process)
        {
            FifaProcess = process;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Die Aufstellungen werden aus dem FIFA-spielinternen Speicher ausgelesen. zeit is the
        /// game clock in seconds; the log line gives its minute.
        /// </summary>
        public void Read(int zeit)
        {
            ProcessMemoryReader reader = new ProcessMemoryReader();

            reader.ReadProcess = FifaProcess[0];
            reader.OpenProcess();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_HeimFormation, 4, out readBytes);
            // The 4-byte id is passed to the database as its decimal string.
            string s_HeimFormation = myDB.GetFormation(BitConverter.ToInt32(buffer, 0).ToString());

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_AuswFormation, 4, out readBytes);
            string s_AuswFormation = myDB.GetFormation(BitConverter.ToInt32(buffer, 0).ToString());
            // Both reads are done before the handle is closed; the steps below use only the names.
            reader.CloseHandle();

            if (s_HeimFormation != AusgabeVariablen.Team_HeimAufstellung)
            {
                // Storing the new name first makes the next Read see no difference, so each change
                // is announced once.
                AusgabeVariablen.Team_HeimAufstellung = s_HeimFormation;

                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_HomeFormationChange);

                // Integer division gives whole minutes; for example, zeit 2735 logs "45. min".
                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam changes its formation to " + s_HeimFormation + " (" + (zeit / 60) + ". min)!!!!");
            }
            if (s_AuswFormation != AusgabeVariablen.Team_AuswAufstellung)
            {
                AusgabeVariablen.Team_AuswAufstellung = s_AuswFormation;

                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_AwayFormationChange);

                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam changes its formation to " + s_AuswFormation + " (" + (zeit / 60) + ". min)!!!!");
            }
        }
        #endregion
    }
}
