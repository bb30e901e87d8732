using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;
using System.Windows.Forms;

using Fifabot2008.Engine.Templates;
namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Reads the four card counters from the game and reports each one that changed since the
    /// previous poll, to the chat and/or the log.
    /// </summary>
    public class Karten
    {
        // Mein Array mit allen Elemten vom Typ Process!
        private Process[] FifaProcess;
        // Hier muss ausgelesen werden
        byte[] buffer;
        // Anzahl der Bytes die gelesen wurden... 
        int readBytes;
        // Instanz der Speicherstellen Klasse!
        FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);

        // Integer für Karten
        int i_HeimGelb = 0, i_AuswGelb = 0, i_HeimRot = 0, i_AuswRot = 0;
        /// <summary>
        /// These are the last reported counts. They are static so they survive between polls and so
        /// FifaReader can zero them when a match ends. A difference from these values is what
        /// counts as a new card.
        /// </summary>
        public static int i_HeimGelbDavor = 0, i_AuswGelbDavor = 0,
                          i_HeimRotDavor = 0, i_AuswRotDavor = 0;


        
        /// <summary>
        /// Only the first process in this array is ever read.
        /// </summary>
        public Karten(Process[] process)
        {
            FifaProcess = process;
        }

        /// <summary>
        /// Each call opens a new reader on the process. Any change counts, not just an increase, so
        /// a counter that drops also produces a message.
        /// </summary>
        public void Read()
        {
            // Neuer ProcessReader!
            ProcessMemoryReader myReader = new ProcessMemoryReader();
            // Übergeben der gefundenen FifaProcess[0] Wegen Multiple Instanzen
            myReader.ReadProcess = FifaProcess[0];
            // Öffne den Prozess mit der Windows API
            myReader.OpenProcess();
            
            // Was gelesen werden soll steht im ByteArray, each Byte is 8 bit and one int has 4 bytes/chars.
            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_GelbHeim, 4, out readBytes);
            // The four bytes are taken as a little-endian Int32, so bytes 02 00 00 00 give 2.
            i_HeimGelb = BitConverter.ToInt32(buffer, 0);

            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_GelbAusw, 4, out readBytes);
            i_AuswGelb = BitConverter.ToInt32(buffer, 0);

            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_RotHeim, 4, out readBytes);
            i_HeimRot = BitConverter.ToInt32(buffer, 0);

            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_RotAusw, 4, out readBytes);
            i_AuswRot = BitConverter.ToInt32(buffer, 0);
            myReader.CloseHandle();


            //
            // Zuweisung der Strings!
            //
            AusgabeVariablen.KarteGelb_Heim = i_HeimGelb.ToString();
            // The display strings are set before the change checks, so the templates filled in
            // below already show the new counts.
            AusgabeVariablen.KarteGelb_Ausw = i_AuswGelb.ToString();
            AusgabeVariablen.KarteRot_Heim = i_HeimRot.ToString();
            AusgabeVariablen.KarteRot_Ausw = i_AuswRot.ToString();

            Random rand;
            int randr;

            // Gelbe Karten!!!
            if (i_HeimGelb != i_HeimGelbDavor)
            {
                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    // Next(0, 10) excludes 10, so the index is 0 to 9. The loop redraws until it
                    // lands on a non-empty template slot.
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeYellowCard[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    // The message goes only to the first configured channel.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeYellowCard[randr]));
                }

                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if (FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The hometeam gets a yellow card!!!!");

                // Anzahl Merken
                i_HeimGelbDavor = i_HeimGelb;
            }
            // Rote Karten!
            if (i_HeimRot != i_HeimRotDavor)
            {

                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeRedCard[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeRedCard[randr]));
                }

                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if (FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The hometeam gets a red card!!!!");

                // Anzahl Merken
                i_HeimRotDavor = i_HeimRot;
            }
            //
            // Gast! Gelbe Karten
            //
            if (i_AuswGelb != i_AuswGelbDavor)
            {
                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayYellowCard[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayYellowCard[randr]));
                }

                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if (FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The awayteam gets a yellow card!!!!");

                // Anzahl Merken
                i_AuswGelbDavor = i_AuswGelb;
            }
            // Rote Karten!
            if (i_AuswRot != i_AuswRotDavor)
            {
                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayRedCard[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayRedCard[randr]));
                }

                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if (FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The awayteam gets a red card!!!!");

                // Anzahl Merken
                i_AuswRotDavor = i_AuswRot;
            }

        }


    }
}
