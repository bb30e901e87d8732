/*
 * Detects lineup changes for both teams of a running game. It reads 22 four-byte player ids from
 * the first process in the array given to the constructor, at addresses that FifaSpeicherstellen
 * supplies for the configured game version. Read opens the process, reads home slots 1 to 11 and
 * then away slots 1 to 11, and closes the handle. It then compares each fresh id, as a decimal
 * string, with the copy kept in the static AusgabeVariablen fields. For each slot whose id
 * differs, it resolves the old and new ids to names through Datenbank.GetSpieler, stores the new
 * id, and, depending on the static FifabotStart.b_Stream and b_Loggen flags, sends a random home
 * or away template to the first IRC channel and writes a log line.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Fifabot2008.Engine.Templates;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// description of Spieler read-class
    /// </summary>
    public class Spieler
    {
        //VariableDeclaration private
        private Process[] FifaProcess;
        /// <summary>
        /// Scratch array reused for every four-byte read in Read; each read replaces it before it
        /// is converted, so no bytes carry over from one slot to the next.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Target of the out parameter of each ReadProcessMemory call; every one of the 22 reads in
        /// Read overwrites it.
        /// </summary>
        private int readBytes;
        /// <summary>
        /// Player lookup that turns numeric ids, passed as strings, into the names stored in
        /// Spieler_Alter and Spieler_Neuer; each Spieler object creates its own instance.
        /// </summary>
        private Datenbank myDB = new Datenbank();
        /// <summary>
        /// Address table built from FifabotStart.myFifaVersion when the Spieler object is created,
        /// so that version must already be set before construction; the value passed in at that
        /// moment is what this instance gets.
        /// </summary>
        private FifaSpeicherstellen FifaSP = new FifaSpeicherstellen(FifabotStart.myFifaVersion);

        /// <summary>
        /// Auslesen der Spielernamen für heim und auswaertsteam
        /// </summary>
        /// <param name="process">Prozessobjekt</param>
        public Spieler(Process[] process)
        {
            // Read uses only element 0 of this array, so the caller must pass an array with at
            // least one process; an empty array makes Read throw IndexOutOfRangeException.
            FifaProcess = process;
        }

        /// <summary>
        /// Meant to be called repeatedly: each call compares against the ids stored by the previous
        /// call, so a substitution is reported once, on the first call after the id in memory
        /// changes. All 22 reads finish before any comparison starts.
        /// </summary>
        public void Read()
        {
            //prozessobjekt zuweisen
            ProcessMemoryReaderLib.ProcessMemoryReader processMemoryReader = new ProcessMemoryReaderLib.ProcessMemoryReader();
            // Targets the first process only; any further processes in the array are ignored.
            processMemoryReader.ReadProcess = FifaProcess[0];
            // The handle must be open before the reads below; CloseHandle releases it once all 22
            // values have been taken.
            processMemoryReader.OpenProcess();
            //Spielerzuweisungen für Heim
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim1, 4, out readBytes);
            // BitConverter.ToInt32 decodes the four bytes in the machine's byte order, so on a
            // little-endian machine the bytes 39 30 00 00 (hex) give 12345. If the returned array
            // held fewer than four bytes, ToInt32 would throw ArgumentException.
            int Spieler_Heim1 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim2, 4, out readBytes);
            // Each slot's address comes from its own FifaSpeicherstellen property, so the slots
            // need not be contiguous in memory, and the order of these reads does not change the
            // values obtained.
            int Spieler_Heim2 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim3, 4, out readBytes);
            int Spieler_Heim3 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim4, 4, out readBytes);
            int Spieler_Heim4 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim5, 4, out readBytes);
            int Spieler_Heim5 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim6, 4, out readBytes);
            int Spieler_Heim6 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim7, 4, out readBytes);
            int Spieler_Heim7 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim8, 4, out readBytes);
            int Spieler_Heim8 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim9, 4, out readBytes);
            int Spieler_Heim9 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim10, 4, out readBytes);
            int Spieler_Heim10 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Heim11, 4, out readBytes);
            // Home slot 11 is the last home read; the away reads below follow the same pattern
            // with the SP_Spieler_Ausw addresses.
            int Spieler_Heim11 = BitConverter.ToInt32(buffer, 0);

            //Spielerzuweisungen für Auswärts
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw1, 4, out readBytes);
            // Away ids are decoded exactly like the home ones. They become eleven more locals,
            // which are compared only after the handle is closed.
            int Spieler_Ausw1 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw2, 4, out readBytes);
            int Spieler_Ausw2 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw3, 4, out readBytes);
            int Spieler_Ausw3 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw4, 4, out readBytes);
            int Spieler_Ausw4 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw5, 4, out readBytes);
            int Spieler_Ausw5 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw6, 4, out readBytes);
            int Spieler_Ausw6 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw7, 4, out readBytes);
            int Spieler_Ausw7 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw8, 4, out readBytes);
            int Spieler_Ausw8 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw9, 4, out readBytes);
            int Spieler_Ausw9 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw10, 4, out readBytes);
            int Spieler_Ausw10 = BitConverter.ToInt32(buffer, 0);
            buffer = processMemoryReader.ReadProcessMemory((IntPtr)FifaSP.SP_Spieler_Ausw11, 4, out readBytes);
            // Last of the 22 reads; from here on only the locals are used, not process memory.
            int Spieler_Ausw11 = BitConverter.ToInt32(buffer, 0);
            // Closing here, before the comparisons, means the process handle is held only for the
            // reads and not during the database lookups, IRC sends or logging below.
            processMemoryReader.CloseHandle();

            //Heimzugriff
            if (AusgabeVariablen.Spieler_Heim1 != Spieler_Heim1.ToString())
            {
                // The old name must be looked up before the stored id is overwritten below;
                // swapping these steps would resolve the new id twice and lose the outgoing
                // player's name.
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim1);
                // The fresh int is turned into the same decimal string form that the comparison
                // above used, for example 12345 becomes "12345", so the lookup key and the
                // compared value are identical.
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim1.ToString());
                // The new id is stored whether or not streaming is on, so this substitution is
                // not announced or logged a second time on later calls.
                AusgabeVariablen.Spieler_Heim1 = Spieler_Heim1.ToString();
                // Streaming and logging are independent: with b_Stream off but b_Loggen on, the
                // change is still logged; with both off, only the stored id and the two name
                // fields are updated.
                if (FifabotStart.b_Stream)
                {
                    // A new Random is created for each announced change; it only decides which
                    // template entry is sent.
                    Random rand = new Random();
                    // Next(0, 10) returns 0 to 9, so any of the ten entries of the template
                    // array can be chosen.
                    int rndNumber = rand.Next(0, 10);
                    // Draws again until it picks a non-empty template; a loaded template has entry
                    // 0 filled, so the loop ends.
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        // Each draw is independent. With, for example, three non-empty entries out
                        // of ten, a draw succeeds with probability 0.3, so about 3.3 draws are
                        // needed on average.
                        rndNumber = rand.Next(0, 10);
                        // Lets the Windows Forms message queue run between draws, so the UI is
                        // serviced while the loop repeats; the loop exits only once a non-empty
                        // entry is drawn.
                        Application.DoEvents();
                    }
                    // TemplateReader.VarErsetzten receives the raw template text, and its result
                    // goes only to the first channel in IrcSettings.myChannels. It runs after
                    // Spieler_Alter and Spieler_Neuer are set, so any values it takes from
                    // AusgabeVariablen belong to this slot.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                // Builds one line from the shared match state. For example, host "H", teams "A"
                // and "B", score 1:0 and client "C" give "H A 1:0 B C|| hometeam replaces X with
                // Y!!!!", where X and Y are the looked-up names; there is no space before the
                // bars.
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Home slot 2 repeats slot 1 step for step. All 22 blocks differ only in the slot
            // field, the template array and the log wording, so a change to the handling has to be
            // made in each of them.
            if (AusgabeVariablen.Spieler_Heim2 != Spieler_Heim2.ToString())
            {
                // Spieler_Alter and Spieler_Neuer are single shared fields. When several slots
                // change in one call, each block overwrites the names set by the block before,
                // after that block has already sent and logged them.
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim2);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim2.ToString());
                AusgabeVariablen.Spieler_Heim2 = Spieler_Heim2.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    // A null entry is not equal to "", so it would end the loop and be passed to
                    // VarErsetzten like any other text.
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Slots are checked in order, so if home slots 1 and 3 both change in one call, the
            // slot 1 message is sent and logged before the slot 3 one.
            if (AusgabeVariablen.Spieler_Heim3 != Spieler_Heim3.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim3);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim3.ToString());
                AusgabeVariablen.Spieler_Heim3 = Spieler_Heim3.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // A slot whose id is unchanged costs only a string conversion and a comparison; no
            // database lookup, message or log line happens for it.
            if (AusgabeVariablen.Spieler_Heim4 != Spieler_Heim4.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim4);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim4.ToString());
                AusgabeVariablen.Spieler_Heim4 = Spieler_Heim4.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Each slot is compared only with its own stored value. If slots 5 and 6 swap ids 100
            // and 200, both differ from what they held, so the swap is reported as two separate
            // substitutions.
            if (AusgabeVariablen.Spieler_Heim5 != Spieler_Heim5.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim5);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim5.ToString());
                AusgabeVariablen.Spieler_Heim5 = Spieler_Heim5.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Heim6 != Spieler_Heim6.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim6);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim6.ToString());
                AusgabeVariablen.Spieler_Heim6 = Spieler_Heim6.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Heim7 != Spieler_Heim7.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim7);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim7.ToString());
                AusgabeVariablen.Spieler_Heim7 = Spieler_Heim7.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // The stored value is compared as text with the output of int.ToString, so it matches
            // only when it holds exactly that decimal form, for example "-5" for -5.
            if (AusgabeVariablen.Spieler_Heim8 != Spieler_Heim8.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim8);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim8.ToString());
                AusgabeVariablen.Spieler_Heim8 = Spieler_Heim8.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // An id of 0 becomes "0" and is handled like any other value; no slot id is treated as
            // a special case here.
            if (AusgabeVariablen.Spieler_Heim9 != Spieler_Heim9.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim9);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim9.ToString());
                AusgabeVariablen.Spieler_Heim9 = Spieler_Heim9.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Home slot 10; as in every block, the database is queried twice per change, once for
            // the old id and once for the new one.
            if (AusgabeVariablen.Spieler_Heim10 != Spieler_Heim10.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim10);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim10.ToString());
                AusgabeVariablen.Spieler_Heim10 = Spieler_Heim10.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Last home slot; after it, the away blocks run in the same order, slot 1 to 11.
            if (AusgabeVariablen.Spieler_Heim11 != Spieler_Heim11.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Heim11);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Heim11.ToString());
                // After this assignment all eleven home fields match the values read in this call,
                // so an immediate second call with unchanged memory reports no home changes.
                AusgabeVariablen.Spieler_Heim11 = Spieler_Heim11.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_HomePlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| hometeam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }

            //Auswärtszugriff

            if (AusgabeVariablen.Spieler_Ausw1 != Spieler_Ausw1.ToString())
            {
                // Away slot 1 mirrors the home handling. The only differences are the Spieler_Ausw
                // fields, the TPL_AwayPlayerChange array and the "Awayteam" wording in the log.
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw1);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw1.ToString());
                AusgabeVariablen.Spieler_Ausw1 = Spieler_Ausw1.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    // As with the home templates, indices 0 to 9 are drawn until a non-empty one
                    // turns up.
                    int rndNumber = rand.Next(0, 10);
                    // Indices up to 9 are read, so both TPL_AwayPlayerChange and
                    // TPL_HomePlayerChange must hold at least ten entries; with fewer, a high
                    // index throws IndexOutOfRangeException.
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    // Away announcements go to the same first channel as the home ones.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                // Uses the same match prefix as the home blocks and differs only in "Awayteam",
                // which is capitalised unlike "hometeam", so searches over the log need to match
                // both spellings.
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw2 != Spieler_Ausw2.ToString())
            {
                // The lookup takes the stored string as it stands, so whatever the field held
                // before the first change is what GetSpieler receives as the old id.
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw2);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw2.ToString());
                AusgabeVariablen.Spieler_Ausw2 = Spieler_Ausw2.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw3 != Spieler_Ausw3.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw3);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw3.ToString());
                AusgabeVariablen.Spieler_Ausw3 = Spieler_Ausw3.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Every away block runs after all home blocks. At the end of a call, the name fields
            // therefore hold the last changed away slot if any away slot changed, and otherwise
            // the last changed home slot.
            if (AusgabeVariablen.Spieler_Ausw4 != Spieler_Ausw4.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw4);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw4.ToString());
                AusgabeVariablen.Spieler_Ausw4 = Spieler_Ausw4.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw5 != Spieler_Ausw5.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw5);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw5.ToString());
                AusgabeVariablen.Spieler_Ausw5 = Spieler_Ausw5.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // If GetSpieler throws here, this slot's stored id is not yet updated, so it is
            // compared again on the next call; if SendMessage or LogLine throws, the id is already
            // stored. In both cases the later slots are not compared in this call.
            if (AusgabeVariablen.Spieler_Ausw6 != Spieler_Ausw6.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw6);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw6.ToString());
                AusgabeVariablen.Spieler_Ausw6 = Spieler_Ausw6.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw7 != Spieler_Ausw7.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw7);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw7.ToString());
                AusgabeVariablen.Spieler_Ausw7 = Spieler_Ausw7.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Each changed slot yields at most one IRC message and one log line, so a full lineup
            // change on both sides produces up to 22 of each in a single call.
            if (AusgabeVariablen.Spieler_Ausw8 != Spieler_Ausw8.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw8);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw8.ToString());
                AusgabeVariablen.Spieler_Ausw8 = Spieler_Ausw8.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw9 != Spieler_Ausw9.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw9);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw9.ToString());
                AusgabeVariablen.Spieler_Ausw9 = Spieler_Ausw9.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            if (AusgabeVariablen.Spieler_Ausw10 != Spieler_Ausw10.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw10);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw10.ToString());
                AusgabeVariablen.Spieler_Ausw10 = Spieler_Ausw10.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        // Because DoEvents lets other event handlers run here, code triggered by
                        // them can run while Read is partway through the slots.
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
            // Last away slot. Read returns nothing: its results are the updated AusgabeVariablen
            // fields and any messages and log lines sent.
            if (AusgabeVariablen.Spieler_Ausw11 != Spieler_Ausw11.ToString())
            {
                AusgabeVariablen.Spieler_Alter = myDB.GetSpieler(AusgabeVariablen.Spieler_Ausw11);
                AusgabeVariablen.Spieler_Neuer = myDB.GetSpieler(Spieler_Ausw11.ToString());
                AusgabeVariablen.Spieler_Ausw11 = Spieler_Ausw11.ToString();
                if (FifabotStart.b_Stream)
                {
                    Random rand = new Random();
                    int rndNumber = rand.Next(0, 10);
                    while (FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber] == "")
                    {
                        rndNumber = rand.Next(0, 10);
                        Application.DoEvents();
                    }
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(FifabotStart.myTPL.TPL_AwayPlayerChange[rndNumber]));
                }
                if (FifabotStart.b_Loggen) FifabotStart.myLog.LogLine(AusgabeVariablen.Host + " " + AusgabeVariablen.Team_HeimName + " " + AusgabeVariablen.Tore_Heim + ":" + AusgabeVariablen.Tore_Ausw + " " + AusgabeVariablen.Team_AuswName + " " + AusgabeVariablen.Client + "|| Awayteam replaces " + AusgabeVariablen.Spieler_Alter + " with " + AusgabeVariablen.Spieler_Neuer + "!!!!");
            }
        }
    }
}
