/*
 * Polls the game process's memory for the match clock and status, and turns what it sees into
 * one-time IRC messages and log lines for each phase of a match. Each call to Read opens the
 * process and reads the clock in seconds and the status word. It publishes a mm:ss string and both
 * raw values through AusgabeVariablen, then runs a chain of independent checks: greeting, lost
 * connection, kickoff setup, injury time, second half, full time, extra time, shootout and the end
 * after 120 minutes. Boolean fields persist between calls, so each announcement fires once until a
 * full-time branch clears them. Channel messages go out only when FifabotStart.b_Stream is set,
 * and log lines only when FifabotStart.b_Loggen is set.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using Fifabot2008.Engine.Tools;
using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Keeps announcement state for one game process across repeated Read calls. The once-only
    /// flags work only if the same instance is polled again and again, because a fresh instance
    /// starts every instance flag at false and would greet and announce anew. The static b_startsay
    /// is the one exception, since it is shared by all instances.
    /// </summary>
    public class Zeit
    {
        /// <summary>
        /// Set by the constructor. Read only uses element 0, so the array must hold at least one
        /// process before the first call.
        /// </summary>
        Process[] FifaProcess;
        /// <summary>
        /// Lookup that turns numeric ids read from memory (teams, formations, stadium, players)
        /// into display names. Each id is handed over as a decimal string.
        /// </summary>
        Datenbank myDB = new Datenbank();
        /// <summary>
        /// Address table built for the game build chosen at startup. Every fixed read address in
        /// Read comes from it, except the scanned region, whose base is picked by the switch inside
        /// the kickoff block.
        /// </summary>
        FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
        /// <summary>
        /// Reused for every 4-byte read. Each value is decoded from offset 0 of whatever buffer the
        /// last read returned.
        /// </summary>
        byte[] buffer;
        /// <summary>
        /// Receives the byte count reported by each read. Read does not branch on it.
        /// </summary>
        int readBytes;
        /// <summary>
        /// True from the kickoff read until a full-time branch or a lost-connection notice. Because
        /// it is static and public, every instance and any other class see one shared value. It
        /// gates the kickoff block (only while false) and the full-time, extra-time and shootout
        /// branches (only while true).
        /// </summary>
        public static Boolean b_startsay = false;
        
        /// <summary>
        /// Raw match clock in seconds. The branches key on 2700 (45:00), 5400 (90:00), 6301
        /// (105:01) and 7200 (120:00).
        /// </summary>
        public int i_Zeit = 0;
        /// <summary>
        /// Raw status word. The branches treat 1 as play running and 0 as not running, which covers
        /// full time and a stopped match.
        /// </summary>
        public int i_Status = 0;
        /// <summary>
        /// Whole minutes and leftover seconds of i_Zeit, recomputed on every call before
        /// formatting.
        /// </summary>
        int i_Minuten = 0;
        int i_Sekunden = 0;

        /// <summary>
        /// Set on the first Read and never cleared in this class. The greeting and log header
        /// therefore appear once per instance, not once per match.
        /// </summary>
        Boolean b_firstsay = false;
        /// <summary>
        /// Set once the minute-45 injury-time notice has fired. Cleared only by a full-time branch.
        /// </summary>
        Boolean b_nachspielzeit1hz = false;
        /// <summary>
        /// Set once the minute-90 injury-time notice has fired. Cleared only by a full-time branch.
        /// </summary>
        Boolean b_nachspielzeit2hz = false;
        Boolean b_2hzstart = false;
        /// <summary>
        /// Set when a full-time notice fires and cleared again at kickoff. This stops the 5400 and
        /// 7200 end branches from repeating on later polls.
        /// </summary>
        Boolean b_endesay = false;
        /// <summary>
        /// The two extra-time halves, each announced once per match until a full-time branch clears
        /// them.
        /// </summary>
        Boolean b_Ver1HZSay = false;
        Boolean b_Ver2HZSay = false;
        /// <summary>
        /// Set when the shootout notice fires. At minute 120 it chooses the after-shootout template
        /// and the log line that includes shootout goals.
        /// </summary>
        Boolean b_Elferschiessen = false;
        /// <summary>
        /// Blocks repeats of the lost-connection notice while the clock stays in range with status
        /// 0. Cleared by the greeting and by both full-time branches.
        /// </summary>
        Boolean b_saidquit = false;

        /// <summary>
        /// Only stores the process array; no memory is touched until Read.
        /// </summary>
        public Zeit(Process[] process)
        {
            FifaProcess = process;
        }

        /// <summary>
        /// One poll of the game. It reads the clock and status, updates AusgabeVariablen, and
        /// evaluates every phase check in a fixed order within the same call, so several branches
        /// can fire on one poll. The waits for a non-empty template slot call Application.DoEvents,
        /// which pumps Windows Forms messages while they spin.
        /// </summary>
        public void Read()
        {
            // A new reader is created and opened on each call and closed at the end of the method,
            // so no process handle is kept between polls.
            ProcessMemoryReaderLib.ProcessMemoryReader myReader = new ProcessMemoryReaderLib.ProcessMemoryReader();
            myReader.ReadProcess = FifaProcess[0];
            myReader.OpenProcess();

            // Reads 4 bytes at the clock address and decodes them as a 32-bit integer. The same
            // read-and-decode pattern is used for every value below.
            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Zeit, 4, out readBytes);
            i_Zeit = BitConverter.ToInt32(buffer, 0);

            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Status, 4, out readBytes);
            i_Status = BitConverter.ToInt32(buffer, 0);
            // Published before the branches run. Later checks compare either
            // AusgabeVariablen.Spielstatus or i_Status; both hold the same value here.
            AusgabeVariablen.Spielstatus = i_Status;

            // Example: 754 seconds gives 754 / 60 = 12 minutes and 754 - 720 = 34 seconds, shown
            // as "12:34".
            i_Minuten = i_Zeit / 60;
            i_Sekunden = i_Zeit - (i_Minuten * 60);

            string sMin = "";
            string sSek = "";

            // Values below 10 get a leading zero, so 65 seconds becomes "01:05". Minutes from 100
            // upward show three digits.
            if (i_Minuten < 10)
                sMin = "0" + i_Minuten.ToString();
            else
                sMin = i_Minuten.ToString();

            if (i_Sekunden < 10)
                sSek = "0" + i_Sekunden.ToString();
            else
                sSek = i_Sekunden.ToString();


            // The mm:ss text goes into both lost-connection messages below. Together with the raw
            // seconds it is left in AusgabeVariablen for other readers.
            AusgabeVariablen.Spielzeit = sMin + ":" + sSek;
            AusgabeVariablen.IngameZeit = i_Zeit;

            // Runs on the very first call, whatever the clock or status reads.
            if (b_firstsay == false)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    // Random.Next(0, 10) yields 0 to 9, every slot of a template array. The loop
                    // spins until a non-empty slot is drawn; a loaded template has slot 0 filled,
                    // and DoEvents keeps the UI responsive meanwhile.
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_PreMatch[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    // The message goes to the first entry of IrcSettings.myChannels, so at least
                    // one channel must be configured. The chosen template first passes through
                    // TemplateReader.VarErsetzten.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_PreMatch[rndNr]));
                }
                // The header names the two players from AusgabeVariablen.Host and
                // AusgabeVariablen.Client as they stand on the first call.
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogSpecialLine("FIFABOT08 by JohnDoe");
                    FifabotStart.myLog.LogSpecialLine("supported by www.matchreporter.example #MatchReporter & www.soccerstats.example #SoccerStats");
                    FifabotStart.myLog.LogSpecialLine("");
                    FifabotStart.myLog.LogLine("Loging FIFA08 Match between " + AusgabeVariablen.Host + " and " + AusgabeVariablen.Client + ".");
                    FifabotStart.myLog.LogLine("The Match will begin soon.");
                }

                // Clearing b_saidquit here lets a lost-connection notice fire during the first
                // match.
                b_firstsay = true;
                b_saidquit = false;
            }

            // A clock from 2 to 5398 seconds with status 0 means play stopped before minute 90.
            // The notice fires once and b_saidquit then blocks repeats. The check does not look at
            // b_startsay, so status 0 with the clock above 1 triggers it even outside a started
            // match.
            if (i_Zeit > 1 && i_Zeit < 5399 && AusgabeVariablen.Spielstatus == 0 && b_saidquit == false)//SPIELENDE DURCH ENTERSTOP
            {
                if (FifabotStart.b_Stream == true)
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Time: " + AusgabeVariablen.Spielzeit + " || The connetion is lost!");
                
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogSpecialLine("");
                    FifabotStart.myLog.LogSpecialLine("Time: " + AusgabeVariablen.Spielzeit + " || The connection is lost!");
                    FifabotStart.myLog.LogSpecialLine("");
                }

                // Clearing the shared b_startsay lets the kickoff block run again when a clock
                // under 100 with status 1 is next seen.
                b_startsay = false;
                b_saidquit = true;
            }


            // Runs once per match, on a poll where the clock reads 2 to 99 seconds and play is
            // running. It reads teams, formations, stadium, game settings, per-slot input settings
            // and both line-ups, then announces and logs them. Setting b_startsay at the end
            // prevents a rerun until full time or a lost connection.
            if (i_Zeit > 1 && i_Zeit < 100 && b_startsay == false && AusgabeVariablen.Spielstatus == 1) //LESE TEAMS AUS
            {
                // Each id is read as a 32-bit integer, and its decimal text is looked up to get
                // the name stored in AusgabeVariablen.
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_HeimTeam, 4, out readBytes);
                int heimTeam = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Team_HeimName = myDB.GetTeam(heimTeam.ToString());

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_AuswTeam, 4, out readBytes);
                int auswTeam = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Team_AuswName = myDB.GetTeam(auswTeam.ToString());

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_HeimFormation, 4, out readBytes);
                int heimFormation = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Team_HeimAufstellung = myDB.GetFormation(heimFormation.ToString());

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_AuswFormation, 4, out readBytes);
                int auswFormation = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Team_AuswAufstellung = myDB.GetFormation(auswFormation.ToString());

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Stadion, 4, out readBytes);
                int stadion = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.StadionName = myDB.GetStadion(stadion.ToString());




                // Each comparison is independent, and at most one matches. Values 0 to 3 pick
                // Amateur, Semi pro, Pro or Worldclass. Any other value keeps the initial
                // "Worldclass".
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_GameSchwierigkeit, 4, out readBytes);
                String spielschwierigkeit = "Worldclass";
                if (BitConverter.ToInt32(buffer, 0) == 3)
                    spielschwierigkeit = "Worldclass";
                if (BitConverter.ToInt32(buffer, 0) == 2)
                    spielschwierigkeit = "Pro";
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    spielschwierigkeit = "Semi pro";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    spielschwierigkeit = "Amateur";

                // Same mapping as the game difficulty, read from the keeper address. Any value
                // outside 0 to 3 also stays "Worldclass".
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_KeeperSchwierigkeit, 4, out readBytes);
                String keeperschwierigkeit = "Worldclass";
                if (BitConverter.ToInt32(buffer, 0) == 3)
                    keeperschwierigkeit = "Worldclass";
                if (BitConverter.ToInt32(buffer, 0) == 2)
                    keeperschwierigkeit = "Pro";
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    keeperschwierigkeit = "Semi pro";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    keeperschwierigkeit = "Amateur";

                // 0 is Slow, 1 is Normal and 2 is Fast. Any other value keeps "Normal".
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Schnelligkeit, 4, out readBytes);
                String spielsgeschwindigkeit = "Normal";
                if (BitConverter.ToInt32(buffer, 0) == 2)
                    spielsgeschwindigkeit = "Fast";
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    spielsgeschwindigkeit = "Normal";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    spielsgeschwindigkeit = "Slow";

                // Only 1 turns injuries "On"; 0 and every other value leave "Off".
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Verletztungen, 4, out readBytes);
                String verletztungen = "Off";
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    verletztungen = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    verletztungen = "Off";

                // The even values 2 to 10 become "<n>min", so 6 reads as "6min". Any other value
                // keeps "2min".
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spielzeit, 4, out readBytes);
                String halbzeitanzahl = "2min";
                if (BitConverter.ToInt32(buffer, 0) == 10)
                    halbzeitanzahl = "10min";
                if (BitConverter.ToInt32(buffer, 0) == 8)
                    halbzeitanzahl = "8min";
                if (BitConverter.ToInt32(buffer, 0) == 6)
                    halbzeitanzahl = "6min";
                if (BitConverter.ToInt32(buffer, 0) == 4)
                    halbzeitanzahl = "4min";
                if (BitConverter.ToInt32(buffer, 0) == 2)
                    halbzeitanzahl = "2min";




                // index is a character position in the current hex text. start is a running
                // character offset whose half is added to the later addresses.
                int index = 0;
                int start = 0;

                // Base address of a 4096-byte region that is scanned for a byte pattern. The
                // switch covers the three builds, and the initial value remains for any other
                // build value.
                int s = 10113024;
                switch (FifabotStart.myFifaVersion)
                {
                    case FifaSpeicherstellen.FifaVersion.DVD:
                        s = 10113024;
                        break;
                    case FifaSpeicherstellen.FifaVersion.EADL:
                        s = 10108928;
                        break;
                    case FifaSpeicherstellen.FifaVersion.DD:
                        s = 10108928;
                        break;
                }

                // Each slot setting stays "" unless its word reads exactly 0 or 1, so an
                // unexpected value shows as an empty word in the messages.
                string sHex1 = "";
                string sManupass1 = "";
                string sManuCross1 = "";
                string sManupass2 = "";
                string sManuCross2 = "";
                string sManupass3 = "";
                string sManuCross3 = "";
                string sManupass4 = "";
                string sManuCross4 = "";
                string sManupass5 = "";
                string sManuCross5 = "";
                string sManupass6 = "";
                string sManuCross6 = "";
                string sManupass7 = "";
                string sManuCross7 = "";
                string sManupass8 = "";
                string sManuCross8 = "";

                // The region is copied once and turned into hex text. BitConverter.ToString writes
                // two hex digits per byte joined by dashes, so after the dashes are removed every
                // byte is exactly two characters. A character index divided by 2 is then a byte
                // offset from s.
                byte[] memoryBuffer = myReader.ReadProcessMemory((IntPtr)s, 4096, out readBytes);
                sHex1 = BitConverter.ToString(memoryBuffer);
                sHex1 = sHex1.Replace("-", "");

                // Finds the first occurrence of the 27-byte (54-character) pattern and reads the
                // 32-bit word 8 bytes before it. Example: a match at character 200 is byte 100, so
                // adr1 = s + 100 - 8 = s + 92.
                start = index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr1 = s + ((index / 2) - 8);
                buffer = myReader.ReadProcessMemory((IntPtr)adr1, 4, out readBytes);
                // 1 gives "On", 0 gives "Off", and anything else leaves the slot empty. Every
                // later slot uses this same rule.
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass1 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass1 = "Off";
                // Drops the text up to 72 characters (36 bytes) past the match start, so the next
                // IndexOf finds a later occurrence. Positions found after this are relative to the
                // shortened text, not to s.
                sHex1 = sHex1.Remove(0, index + 72);

                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                // From the second occurrence on, start/2 is added to the halved index to place the
                // read back inside the region. start itself only grows by the fixed 72 and 88
                // steps below, not by each found index.
                int adr2 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr2, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross1 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross1 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                // Before each later search start grows by 72 or by 88 characters, which is 36 or
                // 44 bytes after halving. Manupass slots come after a 72 step and manucross slots
                // after an 88 step.
                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr3 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr3, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass2 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass2 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr4 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr4, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross2 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross2 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr5 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr5, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass3 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass3 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr6 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr6, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross3 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross3 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr7 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr7, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass4 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass4 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr8 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr8, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross4 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross4 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                // The ninth occurrence fills no slot. Its removal moves slots 5 to 8 onto the
                // tenth and later occurrences, and its address gets an extra 44 bytes before the
                // read.
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr9 = s + ((index / 2) - 8) + (start / 2);
                adr9 += 44;
                buffer = myReader.ReadProcessMemory((IntPtr)adr9, 4, out readBytes);
                sHex1 = sHex1.Remove(0, index + 72);

                // The step is 88 here and again before the next search; the 72/88 alternation
                // resumes after that.
                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr10 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr10, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass5 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass5 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr11 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr11, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross5 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross5 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr12 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr12, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass6 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass6 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr13 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr13, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross6 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross6 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr14 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr14, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass7 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass7 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr15 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr15, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross7 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross7 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 72;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr16 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr16, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManupass8 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManupass8 = "Off";
                sHex1 = sHex1.Remove(0, index + 72);

                start += 88;
                index = sHex1.IndexOf("4F5054494F4E532F4D414E55414C5F5448524F5547485F50415353");
                int adr17 = s + ((index / 2) - 8) + (start / 2);
                buffer = myReader.ReadProcessMemory((IntPtr)adr17, 4, out readBytes);
                if (BitConverter.ToInt32(buffer, 0) == 1)
                    sManuCross8 = "On";
                if (BitConverter.ToInt32(buffer, 0) == 0)
                    sManuCross8 = "Off";


                // Both announcement groups need streaming on plus their own FifaReader switch. The
                // values read above are still used by the log block whatever these switches say.
                if (FifabotStart.b_Stream == true)
                {
                    if (FifaReader.b_AutoManuell == true)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Input settings: 1. manupass " + sManupass1 + " manucross " + sManuCross1 + " || 2. manupass " + sManupass2 +  " manucross " + sManuCross2 + " || 3. manupass " + sManupass3 + " manucross " + sManuCross3 + " || 4. manupass " + sManupass4 + " manucross " + sManuCross4);
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Input settings: 5. manupass " + sManupass5 + " manucross " + sManuCross5 + " || 6. manupass " + sManupass6 + " manucross " + sManuCross6 + " || 7. manupass " + sManupass7 + " manucross " + sManuCross7 + " || 8. manupass " + sManupass8 + " manucross " + sManuCross8);
                        // Pauses the calling thread for 250 ms before the next group of messages.
                        Thread.Sleep(250);
                    }

                    if (FifaReader.b_Spieleinstellungen == true)
                    {
                        // One message joins the five mapped settings, each showing its default
                        // word when the read value was not recognised.
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1" + "Game settings: speed " + spielsgeschwindigkeit + " || keeper " + keeperschwierigkeit + " || game " + spielschwierigkeit + " || injury " + verletztungen + " || time/half " + halbzeitanzahl);
                        Thread.Sleep(250);
                    }
                }

                // Line-up ids are read whether or not streaming is on, so the log lines below and
                // Spieler start from this match's players.
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim1, 4, out readBytes);
                int hSpieler1 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim1 = hSpieler1.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim2, 4, out readBytes);
                int hSpieler2 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim2 = hSpieler2.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim3, 4, out readBytes);
                int hSpieler3 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim3 = hSpieler3.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim4, 4, out readBytes);
                int hSpieler4 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim4 = hSpieler4.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim5, 4, out readBytes);
                int hSpieler5 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim5 = hSpieler5.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim6, 4, out readBytes);
                int hSpieler6 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim6 = hSpieler6.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim7, 4, out readBytes);
                int hSpieler7 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim7 = hSpieler7.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim8, 4, out readBytes);
                int hSpieler8 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim8 = hSpieler8.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim9, 4, out readBytes);
                int hSpieler9 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim9 = hSpieler9.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim10, 4, out readBytes);
                int hSpieler10 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim10 = hSpieler10.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim11, 4, out readBytes);
                int hSpieler11 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Heim11 = hSpieler11.ToString();



                // The away line-up is read the same way as the home line-up. Slot 1 of each side
                // is the one later labelled keeper.
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw1, 4, out readBytes);
                int aSpieler1 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw1 = aSpieler1.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw2, 4, out readBytes);
                int aSpieler2 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw2 = aSpieler2.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw3, 4, out readBytes);
                int aSpieler3 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw3 = aSpieler3.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw4, 4, out readBytes);
                int aSpieler4 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw4 = aSpieler4.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw5, 4, out readBytes);
                int aSpieler5 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw5 = aSpieler5.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw6, 4, out readBytes);
                int aSpieler6 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw6 = aSpieler6.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw7, 4, out readBytes);
                int aSpieler7 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw7 = aSpieler7.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw8, 4, out readBytes);
                int aSpieler8 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw8 = aSpieler8.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw9, 4, out readBytes);
                int aSpieler9 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw9 = aSpieler9.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw10, 4, out readBytes);
                int aSpieler10 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw10 = aSpieler10.ToString();

                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw11, 4, out readBytes);
                int aSpieler11 = BitConverter.ToInt32(buffer, 0);
                AusgabeVariablen.Spieler_Ausw11 = aSpieler11.ToString();

                if (FifabotStart.b_Stream == true)
                {
                    if (FifaReader.b_Aufstellungen == true)
                    {
                        // Each stored id is looked up again for the text. Slot 1 is labelled
                        // keeper and slots 2 to 11 become player1 to player10.
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Home players || keeper: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim1) + " || player1: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim2) + " || player2: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim3) + " || player3: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim4) + " || player4: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim5) + " || player5: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim6) + " || player6: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim7) + " || player7: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim8) + " || player8: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim9) + " || player9: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim10) + " || player10: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim11));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Away players || keeper: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw1) + " || player1: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw2) + " || player2: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw3) + " || player3: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw4) + " || player4: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw5) + " || player5: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw6) + " || player6: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw7) + " || player7: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw8) + " || player8: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw9) + " || player9: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw10) + " || player10: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw11));
                    }

                    // The game-info and first-half kickoff templates are sent on every kickoff
                    // while streaming. Unlike the blocks above, no FifaReader switch gates them.
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_GameInfo[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_GameInfo[rndNr]));


                    rnd = new Random();
                    rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_KickOff1Half[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_KickOff1Half[rndNr]));
                }
                // The log gets the pairing, slot settings and both line-ups, whether or not
                // streaming is on.
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " is playing with " + AusgabeVariablen.Team_HeimName + " (" + AusgabeVariablen.Team_HeimAufstellung + ") and " + AusgabeVariablen.Client + " is playing with " + AusgabeVariablen.Team_AuswName + " (" + AusgabeVariablen.Team_AuswAufstellung + ").");
                    FifabotStart.myLog.LogLine("Input settings: 1. manupass " + sManupass1 + " manucross " + sManuCross1 + " || 2. manupass " + sManupass2 + " manucross " + sManuCross2 + " || 3. manupass " + sManupass3 + " manucross " + sManuCross3 + " || 4. manupass " + sManupass4 + " manucross " + sManuCross4);
                    FifabotStart.myLog.LogLine("Input settings: 5. manupass " + sManupass5 + " manucross " + sManuCross5 + " || 6. manupass " + sManupass6 + " manucross " + sManuCross6 + " || 7. manupass " + sManupass7 + " manucross " + sManuCross7 + " || 8. manupass " + sManupass8 + " manucross " + sManuCross8);
                    FifabotStart.myLog.LogLine("Home players || keeper: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim1) + " || player1: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim2) + " || player2: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim3) + " || player3: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim4) + " || player4: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim5) + " || player5: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim6) + " || player6: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim7) + " || player7: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim8) + " || player8: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim9) + " || player9: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim10) + " || player10: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Heim11));
                    FifabotStart.myLog.LogLine("Away players || keeper: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw1) + " || player1: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw2) + " || player2: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw3) + " || player3: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw4) + " || player4: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw5) + " || player5: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw6) + " || player6: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw7) + " || player7: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw8) + " || player8: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw9) + " || player9: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw10) + " || player10: " + myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw11));



                    FifabotStart.myLog.LogLine("The match is started.");
                }
                
                // Marks kickoff as announced and clears b_endesay, so a full-time branch can fire
                // for this match.
                b_startsay = true;
                b_endesay = false;
            }

            // Fires only on a poll that reads exactly 2700 seconds (45:00) while play runs. A poll
            // that skips over that value leaves it unannounced.
            if (i_Zeit == 2700 && b_nachspielzeit1hz == false && AusgabeVariablen.Spielstatus == 1) //SPIELENDE 1.HZ Zähler setzen
            {
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Nachspielzeit, 4, out readBytes);
                // Stored injury time in whole minutes by integer division: 180 gives "3", 150
                // gives "2" and 59 gives "0". The value is read again at minute 90.
                AusgabeVariablen.Nachspielzeit = Convert.ToString(BitConverter.ToInt32(buffer, 0) / 60);

                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_InjuryTime[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_InjuryTime[rndNr]));
                }
                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine("The injurytime of the first half is running (" + AusgabeVariablen.Nachspielzeit + "min).");

                b_nachspielzeit1hz = true;
            }

            // Any poll from 2701 to 2799 seconds with play running starts the second-half notice
            // once. b_2hzstart is cleared only at full time.
            if (i_Zeit > 2700 && i_Zeit < 2800 && b_2hzstart == false && AusgabeVariablen.Spielstatus == 1)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    // The kickoff template is picked here but sent after the optional statistics
                    // lines.
                    while (FifabotStart.myTPL.TPL_KickOff2Half[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }

                    if (FifaReader.b_Statistik == true)
                    {
                        // Statistics slots 0 and 1 are always sent as they are, without the
                        // empty-slot search used for the other templates.
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                    }

                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_KickOff2Half[rndNr]));
                }
                // The score line uses goal counts from AusgabeVariablen that this method never
                // sets.
                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                if (FifabotStart.b_Loggen == true)
                    FifabotStart.myLog.LogLine("The second half has started.");

                b_2hzstart = true;
            }

            // Same exact-value rule as minute 45, applied at 5400 seconds (90:00).
            if (i_Zeit == 5400 && b_nachspielzeit2hz == false && AusgabeVariablen.Spielstatus == 1)  //SPIELENDE 2HZ Zähler setzen
            {
                buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Nachspielzeit, 4, out readBytes);
                AusgabeVariablen.Nachspielzeit = Convert.ToString(BitConverter.ToInt32(buffer, 0) / 60);

                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_InjuryTime[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_InjuryTime[rndNr]));
                }
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                    FifabotStart.myLog.LogLine("The second halfs injurytime is running.");
                }

                b_nachspielzeit2hz = true;
            }

            // Full time at 90 minutes: the clock is exactly 5400, status is 0, kickoff was
            // announced and no end notice has fired yet.
            if (i_Zeit == 5400 && i_Status == 0 && b_endesay == false && b_startsay == true)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AfterMatch [rndNr] == "")
                    {
                        rndNr = rnd.Next (0, 9);
                        Application.DoEvents ();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AfterMatch [rndNr]));
                    if (FifaReader.b_Statistik == true)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                    }
                    // A closing template follows the result message and optional statistics.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_TPLby));
                }
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                    FifabotStart.myLog.LogLine("The match has ended.");
                }

                // Clears every per-match flag so the next kickoff is announced afresh. b_firstsay
                // is not among them, so the greeting does not return.
                b_endesay = true;
                b_startsay = false;
                b_nachspielzeit2hz = false;
                b_2hzstart = false;
                b_nachspielzeit1hz = false;
                b_Elferschiessen = false;
                b_Ver1HZSay = false;
                b_Ver2HZSay = false;
                b_saidquit = false;
            }

            // A clock past 5401 seconds with play still running means the match went beyond 90
            // minutes. The notice fires once, on the first such poll.
            if (i_Zeit > 5401 && i_Status == 1 && b_Ver1HZSay == false && b_startsay == true)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_OverTime1Half[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    if (FifaReader.b_Statistik == true)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_OverTime1Half[rndNr]));
                }
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                    FifabotStart.myLog.LogLine("There will be overtime in this match.");
                }

                b_Ver1HZSay = true;
            }

            // 6301 seconds is 105:01, one second into the second half of extra time.
            if (i_Zeit > 6301 && i_Status == 1 && b_Ver2HZSay == false && b_startsay == true)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_OverTime2Half[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    if (FifaReader.b_Statistik == true)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_OverTime2Half[rndNr]));
                }
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                    FifabotStart.myLog.LogLine("The second half of the overtime has started.");
                }

                b_Ver2HZSay = true;
            }

            // Read on every poll, outside any branch. Only the minute-120 check compares it
            // against 1.
            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_Elferschiessen, 4, out readBytes);
            Int32 elfer = BitConverter.ToInt32(buffer, 0);

            // Needs the clock exactly at 7200 (120:00), play running, a level score, the shootout
            // word reading 1, and a started match. It fires once and sets b_Elferschiessen.
            if (i_Zeit == 7200 && i_Status == 1 && (AusgabeVariablen.Tore_Ausw == AusgabeVariablen.Tore_Heim) && elfer == 1 && b_Elferschiessen == false && b_startsay == true)
            {
                if (FifabotStart.b_Stream == true)
                {
                    Random rnd = new Random();
                    int rndNr = rnd.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_PenaltyShootout[rndNr] == "")
                    {
                        rndNr = rnd.Next(0, 10);
                        Application.DoEvents();
                    }
                    if (FifaReader.b_Statistik == true)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_PenaltyShootout[rndNr]));
                }
                if (FifabotStart.b_Loggen == true)
                {
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                    FifabotStart.myLog.LogLine("The penalty shootout has started.");
                }

                b_Elferschiessen = true;
            }

            
            // End after 120 minutes. The same exact-value and status-0 rules apply as at minute
            // 90, and b_Elferschiessen decides which templates and log text are used.
            if (i_Zeit == 7200 && i_Status == 0 && b_endesay == false && b_startsay == true)
            {
                if (FifabotStart.b_Stream == true)
                {
                    if (b_Elferschiessen == false)
                    {
                        Random rnd = new Random();
                        int rndNr = rnd.Next(0, 10);
                        while (FifabotStart.myTPL.TPL_AfterMatch[rndNr] == "")
                        {
                            rndNr = rnd.Next(0, 10);
                            Application.DoEvents();
                        }
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AfterMatch[rndNr]));
                        if (FifaReader.b_Statistik == true)
                        {
                            FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                            FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                        }
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_TPLby));
                    }
                    else
                    {
                        Random rnd = new Random();
                        int rndNr = rnd.Next(0, 10);
                        while (FifabotStart.myTPL.TPL_AfterShootout[rndNr] == "")
                        {
                            rndNr = rnd.Next(0, 10);
                            Application.DoEvents();
                        }
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AfterShootout[rndNr]));
                        if (FifaReader.b_Statistik == true)
                        {
                            FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[0]));
                            FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_Statistics[1]));
                        }
                        FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_TPLby));
                    }

                }
                if (FifabotStart.b_Loggen == true)
                {
                    if (b_Elferschiessen == true)
                    {
                        // With a shootout, the shootout goals sit between the regular scores, e.g.
                        // "Host Team 2 4:3 2 Team Client".
                        FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + " " + AusgabeVariablen.Tore_ElferHeim + ":" + AusgabeVariablen.Tore_ElferAusw + " " + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                        FifabotStart.myLog.LogLine("The match has ended after shootouts.");
                    }
                    else
                    {
                        FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client);
                        FifabotStart.myLog.LogLine("The match has ended.");
                    }
                }
                // The same reset as at minute 90, so a following match starts with clean per-match
                // flags.
                b_endesay = true;
                b_startsay = false;
                b_nachspielzeit2hz = false;
                b_2hzstart = false;
                b_nachspielzeit1hz = false;
                b_Elferschiessen = false;
                b_Ver1HZSay = false;
                b_Ver2HZSay = false;
                b_saidquit = false;

            }
            // Closes the handle opened at the top of this call. Reaching this line always requires
            // opening and closing a new handle per poll.
            myReader.CloseHandle();
        }
    }
}
