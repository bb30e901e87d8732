/*
 * Polls the game process for the home and away shot and shot-on-target counters and publishes them
 * as strings in AusgabeVariablen. It then reacts to any counter that differs from the previous
 * poll. On a change it can send a random template line to the first IRC channel, after storing a
 * ball-to-goal distance, and it can write a log line. The previous values are static, so they
 * persist across instances, and Read has to be called repeatedly to detect changes.
 */
using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;
using System.Windows.Forms;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    ///  Diese Klasse enthällt alle Funktionen, um die Speicherstellen der Schüsse auszulesen
    /// </summary>
    class Schüsse
    {
        /// <summary>
        /// Only element 0 is used, and each read opens and closes its own handle on it. An empty
        /// array makes Read and BallToGoal throw IndexOutOfRangeException.
        /// </summary>
        private Process[] FifaProcess;
        private byte[] buffer = null;
        private int readBytes = 0;

        /// <summary>
        /// Built during field initialization from FifabotStart.myFifaVersion, so the address set is
        /// fixed when this object is created; a later version change needs a new Schüsse.
        /// </summary>
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);

        int i_HeimSchüsse = 0;
        int i_AuswSchüsse = 0;
        int i_HeimTorSchüsse = 0;
        int i_AuswTorSchüsse = 0;

        /// <summary>
        /// These are static and public, so every instance compares against the same previous values
        /// and outside code can reset them. Starting from 0, a first poll with nonzero counters
        /// reports each changed counter once.
        /// </summary>
        public static int i_HeimSchüsseDavor = 0;
        public static int i_AuswSchüsseDavor = 0;
        public static int i_HeimTorSchüsseDavor = 0;
        public static int i_AuswTorSchüsseDavor = 0;
        
        /// <summary>
        /// Übergabe des aktuellen FiFa-Prozesses
        /// </summary>
        /// <param name="process">Der aktuelle FiFa-Prozess</param>
        public Schüsse(Process[] process)
        {
            FifaProcess = process;

        }

        /// <summary>
        /// Das Lesen der Schüsse
        /// </summary>
        public void Read()
        {
            ProcessMemoryReader pmr = new ProcessMemoryReader();
            pmr.ReadProcess = FifaProcess[0];
            pmr.OpenProcess();

            // BitConverter.ToInt32 uses the machine's byte order and needs at least four bytes in
            // buffer, otherwise it throws.
            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_SchüsseHeim, 4, out readBytes);
            i_HeimSchüsse = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Schuss_Heim = i_HeimSchüsse.ToString();

            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_TorSchüsseHeim, 4, out readBytes);
            i_HeimTorSchüsse = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.TorSchuss_Heim = i_HeimTorSchüsse.ToString();

            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_SchüsseAusw, 4, out readBytes);
            i_AuswSchüsse = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Schuss_Ausw = i_AuswSchüsse.ToString();

            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_TorSchüsseAusw, 4, out readBytes);
            i_AuswTorSchüsse = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.TorSchuss_Ausw = i_AuswTorSchüsse.ToString();
            // The handle is closed before any IRC send or log write; BallToGoal opens its own
            // handle for the ball position.
            pmr.CloseHandle();

            // On-target shots are checked before plain shots. Each on-target branch also advances
            // the matching shot counter's previous value by one. So when away shots go 4→5 and
            // on-target shots go 2→3 in one poll, the later plain-shot check finds 5 == 5 and
            // sends no second message.
            if (i_AuswTorSchüsse != i_AuswTorSchüsseDavor)
            {
                if (FifabotStart.b_Stream)
                {
                    Random r = new Random();
                    // Next(0, 10) returns 0 to 9, any template slot. A loaded template has slot 0
                    // filled, so this loop ends. DoEvents keeps the form responsive while it
                    // spins.
                    int z = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayTargetShoot[z] == "")
                    {
                        z = r.Next(0, 10);
                        Application.DoEvents();
                    }

                    AusgabeVariablen.BallZumTorDistanz = Convert.ToString(BallToGoal(false));
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, Fifabot2008.Engine.Templates.TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayTargetShoot[z]));
                } 
                
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam shoots on the target!!!!");
                i_AuswTorSchüsseDavor = i_AuswTorSchüsse;
                i_AuswSchüsseDavor++;
            }
            if (i_HeimTorSchüsse != i_HeimTorSchüsseDavor)
            {
                if (FifabotStart.b_Stream)
                {
                    Random r = new Random();
                    int z = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeTargetShoot[z] == "")
                    {
                        z = r.Next(0, 10);
                        Application.DoEvents();
                    }

                    AusgabeVariablen.BallZumTorDistanz = Convert.ToString(BallToGoal(true));
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, Fifabot2008.Engine.Templates.TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeTargetShoot[z]));
                }
                
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam shoots on the target!!!!");
                i_HeimTorSchüsseDavor = i_HeimTorSchüsse;
                i_HeimSchüsseDavor++;
            }
            // Reached for shots that are not on target, or when the shot counter rose by more than
            // the one step added above; the previous value is then set to the actual counter.
            if (i_AuswSchüsse != i_AuswSchüsseDavor)
            {
                if (FifabotStart.b_Stream)
                {
                    Random r = new Random();
                    int z = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayShoot[z] == "")
                    {
                        z = r.Next(0, 10);
                        Application.DoEvents();
                    }

                    AusgabeVariablen.BallZumTorDistanz = Convert.ToString(BallToGoal(false));
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, Fifabot2008.Engine.Templates.TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayShoot[z]));
                }
                
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The awayteam shoots!!!!");
                i_AuswSchüsseDavor = i_AuswSchüsse;
            }
            if (i_HeimSchüsse != i_HeimSchüsseDavor)
            {
                if (FifabotStart.b_Stream)
                {
                    Random r = new Random(); 
                    int z = r.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeShoot[z] == "")
                    {
                        z = r.Next(0, 10);
                        Application.DoEvents();
                    }

                    AusgabeVariablen.BallZumTorDistanz = Convert.ToString(BallToGoal(true));
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, Fifabot2008.Engine.Templates.TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeShoot[z]));
                }
                
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| The hometeam shoots!!!!");
                i_HeimSchüsseDavor = i_HeimSchüsse;
            }
        }

        /// <summary>
        /// Estimates the ball's distance to a goal from X and Y only; the Z slot is not read.
        /// </summary>
        private Int32 BallToGoal(bool HomeOrAway)
        {

            ProcessMemoryReader pmr = new ProcessMemoryReader();
            pmr.ReadProcess = FifaProcess[0];
            pmr.OpenProcess();

            // The ball coordinates are read as four-byte Single values, unlike the Int32 counters.
            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_BallX, 4, out readBytes);
            Single BallX = BitConverter.ToSingle(buffer, 0);

            buffer = pmr.ReadProcessMemory((IntPtr)FifaSP.SP_BallY, 4, out readBytes);
            Single BallY = BitConverter.ToSingle(buffer, 0);
            pmr.CloseHandle();


            if (HomeOrAway == true)
            {
                // For the home side, a negative X becomes 2880 + BallX and a positive X becomes
                // 5760 − (BallX + 2880). For example, −1000 gives 1880, and 1000 gives 5760 − 3880
                // = 1880.
                if (BallX < 0)
                    BallX = ((2880 - (BallX) * (-1)));
                else
                    BallX = 5760 - (BallX + 2880);
                if (BallY < 0)
                    BallY = BallY * (-1);

                // Worked example: an X term of 1880 and BallY = −500 (made 500) give 1880² + 500²
                // = 3784400, whose root is about 1945.3; times 0.01905 that is about 37.06,
                // returned as 37.
                Single w = BallX * BallX + BallY * BallY;
                w = (Single)Math.Sqrt(w);
                // Convert.ToInt32 on a Single rounds to the nearest integer, with ties going to
                // even. It throws OverflowException when the value is outside the Int32 range.
                return (Convert.ToInt32(w * 0.01905f));
            }
            else
            {
                // For the away side, BallX = −500 gives −500 + 2880 = 2380, and BallX = 500 gives
                // 2880 − 500 = 2380.
                if (BallX < 0)
                    BallX = BallX + 2880;
                else
                    BallX = 2880 - (BallX);
                if (BallY < 0)
                    BallY = BallY * (-1);
                Single w = BallX * BallX + BallY * BallY;
                w = (Single)Math.Sqrt(w);
                return (Convert.ToInt32(w * 0.01905f));

            }
        }
    }
}
