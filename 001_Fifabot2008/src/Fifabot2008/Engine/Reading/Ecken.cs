using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;
using System.Windows.Forms;

using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Reads both corner counters and reports each one that changed since the previous poll.
    /// </summary>
    public class Ecken
    {
        // Mein Array mit allen Elemten vom Typ Process!
        private Process[] FifaProcess;
        // Hier muss ausgelesen werden
        byte[] buffer;
        // Anzahl der Bytes die gelesen wurden... 
        int readBytes;
        // Instanz der Speicherstellen Klasse!
        FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);

        // Integer für Ecken
        int i_HeimEcken = 0, i_AuswEcken = 0;
        /// <summary>
        /// Static baselines, zeroed by FifaReader when a match ends.
        /// </summary>
        public static int i_HeimEckenDavor = 0, i_AuswEckenDavor = 0;

        public Ecken(Process[] process)
        {
            FifaProcess = process;
        }

        public void Read()
        {
            // Neuer ProcessReader!
            ProcessMemoryReader myReader = new ProcessMemoryReader();
            // Übergeben der gefundenen FifaProcess[0] Wegen Multiple Instanzen
            myReader.ReadProcess = FifaProcess[0];
            // Öffne den Prozess mit der Windows API
            myReader.OpenProcess();

            // Was gelesen werden soll steht im ByteArray, each Byte is 8 bit and one int has 4 bytes/chars.
            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_EckenHeim, 4, out readBytes);
            i_HeimEcken = BitConverter.ToInt32(buffer, 0);
            // The display string is set before the change check, so the chat template shows the
            // new count.
            AusgabeVariablen.Ecken_Heim = i_HeimEcken.ToString();

            buffer = myReader.ReadProcessMemory((IntPtr)FifaSP.SP_EckenAusw, 4, out readBytes);
            i_AuswEcken = BitConverter.ToInt32(buffer, 0);
            AusgabeVariablen.Ecken_Ausw = i_AuswEcken.ToString();
            myReader.CloseHandle();

            Random rand;
            int randr;

            // Ecken!
            if (i_HeimEcken != i_HeimEckenDavor)
            {
                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    // The index is 0 to 9. The loop redraws until the chosen template is
                    // non-empty.
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomeCorner[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomeCorner[randr]));
                }
                    
                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if (FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The hometeam gets a corner!!!!");

                // The baseline is stored after reporting, so a jump of several corners in one poll
                // gives only one message.
                i_HeimEckenDavor = i_HeimEcken;
            }

            
            if (i_AuswEcken != i_AuswEckenDavor)
            {
                // Nachricht sofort in den Chat ausgeben!
                if (FifabotStart.b_Stream)
                {
                    rand = new Random();
                    randr = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayCorner[randr] == "") { randr = rand.Next(0, 10); Application.DoEvents(); }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayCorner[randr]));
                }
                    
                // Die Sache mit dem Loggen mit einem Konfigvar abfragen!
                if( FifabotStart.b_Loggen)
                    FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " "
                                             + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " "
                                             + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client
                                             + "|| The awayteam gets a corner!!!!");

                i_AuswEckenDavor = i_AuswEcken;
            }

        }


    }
}
