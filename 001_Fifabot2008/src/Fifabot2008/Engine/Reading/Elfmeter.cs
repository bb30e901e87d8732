using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Reads both teams' penalty counters and announces each change. During a shootout it also
    /// reads the shootout goals and announces each new one with the shooter's name.
    /// </summary>
    public class Elfmeter
    {
        private Process[] FifaProcess;
        private byte[] buffer;
        private int readBytes;
        private Datenbank myDB = new Datenbank();
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
        private int i_HeimElfmeter = 0;
        private int i_AuswElfmeter = 0;
        /// <summary>
        /// Shootout goals already announced; zeroed when a new shootout begins.
        /// </summary>
        private int i_HeimElferToreDavor = 0;
        private int i_AuswElferToreDavor = 0;

        #region Constructor
        /// <summary>
        /// Only the first process in the array is read.
        /// </summary>
        public Elfmeter(Process[] process)
        {
            FifaProcess = process;
        }
        #endregion
        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Heimteam wieder.
        /// </summary>
        public static int i_HeimElfmeterDavor = 0;

        /// <summary>
        /// Diese Variable gibt den Wert des DavorCounters vom Auswärtsteam wieder.
        /// </summary>
        public static int i_AuswElfmeterDavor = 0;

        /// <summary>
        /// Set once a shootout of this match has been seen; FifaReader clears it when a match ends.
        /// </summary>
        public static bool b_WasShootout = false;

        #region Public Functions
        /// <summary>
        /// Die Elfmeter werden aus dem FIFA-spielinternen Speicher ausgelesen.
        /// </summary>
        public void Read()
        {
            ProcessMemoryReader reader = new ProcessMemoryReader();

            reader.ReadProcess = FifaProcess[0];
            reader.OpenProcess();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_ElfmeterHeim, 4, out readBytes);
            i_HeimElfmeter = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Elfmeter_Heim = i_HeimElfmeter.ToString();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_ElfmeterAusw, 4, out readBytes);
            i_AuswElfmeter = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Elfmeter_Ausw = i_AuswElfmeter.ToString();

            if (i_HeimElfmeter != i_HeimElfmeterDavor)
            {
                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_HomePenalty);

                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam gets a penalty!!!!");

                i_HeimElfmeterDavor = i_HeimElfmeter;
            }
            if (i_AuswElfmeter != i_AuswElfmeterDavor)
            {
                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_AwayPenalty);

                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam gets a penalty!!!!");

                i_AuswElfmeterDavor = i_AuswElfmeter;
            }

            // Shootout goals are read only while the game's shootout flag is 1.
            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_Elferschiessen, 4, out readBytes);
            if (BitConverter.ToInt32(buffer, 0) != 1)
            {
                reader.CloseHandle();
                return;
            }

            if (b_WasShootout == false)
            {
                i_HeimElferToreDavor = 0;
                i_AuswElferToreDavor = 0;
                b_WasShootout = true;
            }

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_HeimElferTore, 4, out readBytes);
            int i_HeimElferTore = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Tore_ElferHeim = i_HeimElferTore.ToString();

            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_AuswElferTore, 4, out readBytes);
            int i_AuswElferTore = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Tore_ElferAusw = i_AuswElferTore.ToString();

            if (i_HeimElferTore != i_HeimElferToreDavor)
            {
                ReadSchuetze(reader);

                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_HomePenaltyGoal);

                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_ElferHeim + ":" + AusgabeVariablen.Tore_ElferAusw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam scores in the shootout!!!!");

                i_HeimElferToreDavor = i_HeimElferTore;
            }
            if (i_AuswElferTore != i_AuswElferToreDavor)
            {
                ReadSchuetze(reader);

                if (FifabotStart.b_Stream == true)
                    FifabotStart.SendTemplate(FifabotStart.myTPL.TPL_AwayPenaltyGoal);

                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_ElferHeim + ":" + AusgabeVariablen.Tore_ElferAusw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam scores in the shootout!!!!");

                i_AuswElferToreDavor = i_AuswElferTore;
            }
            reader.CloseHandle();
        }
        #endregion

        /// <summary>
        /// The shooter's name goes into Torschuetze, which the templates show as &lt;Scorer&gt;.
        /// </summary>
        private void ReadSchuetze(ProcessMemoryReader reader)
        {
            buffer = reader.ReadProcessMemory((IntPtr)FifaSP.SP_ElferSchütze, 4, out readBytes);
            AusgabeVariablen.Torschuetze = myDB.GetSpieler(BitConverter.ToInt32(buffer, 0).ToString());
        }
    }
}
