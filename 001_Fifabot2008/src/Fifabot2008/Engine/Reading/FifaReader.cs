/*
 * Waits for a running fifa08 process, then polls its memory on two background threads so match
 * events can be posted to IRC and logged. The constructor starts both threads; each waits in a
 * one-second loop until the process appears or the stop flag is set, builds its readers from the
 * process array it found, and then polls in an endless loop. The main thread reads the clock first
 * and runs the event readers only while the game time is positive, Spielstatus is 1 and
 * Zeit.b_startsay is set. The static b_ flags choose which optional readers run. Both threads
 * assign the same pArray field.
 */
using System;
using System.Diagnostics;
using ProcessMemoryReaderLib;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace Fifabot2008.Engine.Reading
{
    internal class FifaReader
    {
        //
        // Check Variables for Fifareader Readout!
        //
        public static bool b_Ecken = false, b_Freistoss = false, b_Abseits = false,
                       b_Aufstellungen = false, b_AutoManuell = false, b_Spieleinstellungen = false,
                       b_Statistik = false;
        public static bool b_FormationsAenderung = false, b_SpielerAenderung = false;
        /// <summary>
        /// Delay in milliseconds for the demo loop only; the main loop sleeps a fixed 300.
        /// </summary>
        public static int ThreadSleeper = 300;
        /// <summary>
        /// Marks that at least one read pass ran, so the counter reset at Spielstatus 0 happens
        /// once per match rather than on every idle poll.
        /// </summary>
        bool bool_Reset = false;

        // Hier wird mein Thread gestartet!
        private Thread myReadThread;

        /// <summary>
        /// Process array
        /// </summary>
        private Process[] pArray;


        public FifaReader()
        {
            // Both threads start from the constructor. No reference to the second thread is kept,
            // so it runs until its own loop returns.
            myReadThread = new Thread(new ThreadStart(Reading));
            myReadThread.Start();

            Thread myReadThread2 = new Thread(new ThreadStart(DemoReading));
            myReadThread2.Start();
        }


        private void Reading()
        {
            //
            // Prozess holen!
            //
            try
            {
                //
                // Hole den Fifa-Prozess!
                //
                pArray = Process.GetProcessesByName("fifa08");

                // GetProcessesByName returns an empty array when nothing matches, so the array
                // length controls this wait. The game is polled once a second.
                while (pArray.Length == 0)
                {
                    Thread.Sleep(1000);
                    pArray = Process.GetProcessesByName("fifa08");
                    // The stop flag is checked only after each sleep, so a stop can take up to a
                    // second. Leaving here also parts the first configured IRC channel.
                    if (FifabotStart.b_StopBot)
                    {
                        FifabotStart.myIrcKlasse.myConnection.myRFC.Part(IrcClass.IrcSettings.myChannels[0].Channel);
                        MessageBox.Show("Bot has been stopped!", "Succes!");
                        return;
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error while getting the fifa process!\nReason: "
                                 + ex.Message + "\nStack: " + ex.StackTrace, "Error!");
                return;
            }

            //
            // Klassen einstellen!
            //
            Zeit            myZeit;
            Schüsse         mySchüsse;
            Ecken           myEcken;
            Tore            myTore;
            Karten          myKarten;
            Freistoß        myFreistoss;
            Abseits         myAbseits;
            Elfmeter        myElfmeter;
            Formation       myFormation;
            Spieler         mySpieler;
            try
            {
                // Instanzen interien
                myZeit      = new Zeit(pArray);
                // The readers keep the array passed here. Ecken and Karten read element 0 of it,
                // so if several game instances run, only the first one is read.
                mySchüsse   = new Schüsse(pArray); 
                myEcken     = new Ecken(pArray);
                myTore      = new Tore(pArray);
                myKarten    = new Karten(pArray);
                myFreistoss = new Freistoß(pArray);
                myAbseits   = new Abseits(pArray);
                myElfmeter  = new Elfmeter(pArray);
                myFormation = new Formation(pArray);
                mySpieler   = new Spieler(pArray);
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem while setting up the readers!\nReason: "
                                + ex.Message + "\nStack: " + ex.StackTrace, "Error!");
                return;
            }

            while (true)
            {
                if (FifabotStart.b_StopBot)
                {
                    FifabotStart.myIrcKlasse.myConnection.myRFC.Part(IrcClass.IrcSettings.myChannels[0].Channel);
                    MessageBox.Show("Bot has been stopped!", "Succes!");
                    return;
                }
                // Re-querying the process list on each pass only detects that the game has closed;
                // the readers keep the array they were built with.
                Thread.Sleep(300);
                //
                // Hole den Prozess!
                //
                pArray = Process.GetProcessesByName("fifa08");

                // Falls es keine Process mehr gibt, dann beende!
                if (pArray.Length == 0)
                {
                    // Sag in IRC bescheid das Fifa geschlossen wurde!
                    FifabotStart.myIrcKlasse.myConnection.myRFC.SendMessage(IrcClass.IrcSettings.myChannels[0].Channel, "\u00030,1Fifa has been closed!");
                    // When the game closes, the bot announces it, parts the channel and sets
                    // b_ReActivatePanel before this thread ends.
                    FifabotStart.myIrcKlasse.myConnection.myRFC.Part(IrcClass.IrcSettings.myChannels[0].Channel);
                    FifabotStart.b_ReActivatePanel = true;
                    MessageBox.Show("Bot has been stopped because of Fifa08 close!", "Warning!");
                    return;
                }

                try
                {
                    //
                    // Lese!
                    //
                    myZeit.Read();

                    // Stream start
                    if (myZeit.i_Zeit > 0 && AusgabeVariablen.Spielstatus == 1 && Zeit.b_startsay)
                    {
                        // The optional readers run only when their static flag is on. Shots,
                        // goals, cards and penalties are read on every active pass.
                        if (b_FormationsAenderung)
                            myFormation.Read(myZeit.i_Zeit);
                        if (b_SpielerAenderung)
                            mySpieler.Read();
                        if (b_Abseits)
                            myAbseits.Read();

                        mySchüsse.Read();

                        // Ecken compares the current corner counts with the static previous values
                        // and posts once per change.
                        if (b_Ecken)
                            myEcken.Read();

                        myTore.Read();
                        myKarten.Read();
                        myElfmeter.Read();

                        if (b_Freistoss)
                            myFreistoss.Read();

                        // Setting the flag here arms the reset below for the moment Spielstatus
                        // next drops to 0.
                        bool_Reset = true;
                    }

                    // Without this reset, the next match would be compared with old totals. For
                    // example, a match ending with 5 home corners leaves i_HeimEckenDavor at 5;
                    // the new match reads 0, which differs from 5, so a corner message would be
                    // posted before any corner is taken.
                    if (bool_Reset && AusgabeVariablen.Spielstatus == 0)
                    {
                        // Alte Variablen auf 0 setzen
                        Abseits.i_AuswAbseitsDavor      = 0; Abseits.i_HeimAbseitsDavor     = 0;
                        Ecken.i_AuswEckenDavor          = 0; Ecken.i_HeimEckenDavor         = 0;
                        Elfmeter.i_AuswElfmeterDavor    = 0; Elfmeter.i_HeimElfmeterDavor   = 0;
                        Elfmeter.b_WasShootout = false;
                        Freistoß.i_AuswFreistoßDavor    = 0; Freistoß.i_HeimFreistoßDavor   = 0;
                        Karten.i_AuswGelbDavor          = 0;
                        Karten.i_AuswRotDavor = 0;
                        Karten.i_HeimGelbDavor = 0;
                        Karten.i_HeimRotDavor = 0;
                        Schüsse.i_AuswSchüsseDavor = 0;
                        Schüsse.i_AuswTorSchüsseDavor = 0; 
                        Schüsse.i_HeimSchüsseDavor = 0;
                        Schüsse.i_HeimTorSchüsseDavor = 0;
                        Tore.i_AuswTorDavor = 0;
                        Tore.i_HeimTorDavor = 0;
                        // The score strings are reset as well because the event log lines written
                        // by the readers embed Tore_Heim and Tore_Ausw.
                        AusgabeVariablen.Tore_Ausw = "0";
                        AusgabeVariablen.Tore_Heim = "0"; 

                        bool_Reset = false;
                    }


                }
                catch (Exception ex)
                {
                    // A failing pass shows a modal box that blocks this thread until it is closed.
                    // The loop then goes on with the next pass instead of ending.
                    MessageBox.Show("There was a problem while reading out the data!\nReason: " + ex.Message
                                    + "\nStack: " + ex.StackTrace, "Error!");
                }
             
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Since the demoset wont load correctly or not at all, we need a streaming in fifa-live-teams mode to get the datas!
        /// </summary>
        private void DemoReading()
        {
            try
            {
                //
                // Hole den Fifa-Prozess!
                //
                pArray = Process.GetProcessesByName("fifa08");
                while (pArray.Length == 0)
                {
                    Thread.Sleep(1000);
                    pArray = Process.GetProcessesByName("fifa08");
                    // Unlike Reading, this thread stops quietly and does not part the channel or
                    // show a message; Reading handles those steps.
                    if (FifabotStart.b_StopBot) return;
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error while getting the fifa process!\nReason: "
                                + ex.Message + "\nStack: " + ex.StackTrace, "Error!");
                return;
            }

            //
            // Klassen einstellen!
            //
            Demo myDemo;
            try
            {
                // Instanzen interien
                myDemo = new Demo(pArray);
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem while setting up the readers!\nReason: "
                                + ex.Message + "\nStack: " + ex.StackTrace, "Error!");
                return;
            }

            while (true)
            {

                if (FifabotStart.b_StopBot) return;
                // Uses the adjustable ThreadSleeper, so the demo polling rate can change at run
                // time without touching the main loop.
                Thread.Sleep(ThreadSleeper);
                //
                // Hole den Prozess!
                //
                pArray = Process.GetProcessesByName("fifa08");

                // Falls es keine Process mehr gibt, dann beende!
                if (pArray.Length == 0) return;

                try
                {
                    // This gate uses AusgabeVariablen.IngameZeit rather than a Zeit instance of
                    // its own, so it depends on a value written elsewhere. b_Demo is checked on
                    // every pass, so demo reading can be switched on or off while the thread runs.
                    if (AusgabeVariablen.IngameZeit > 0 && AusgabeVariablen.Spielstatus == 1 && Zeit.b_startsay) // Stream start
                    {
                        if(FifabotStart.b_Demo) myDemo.Read();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("There was a problem while reading out the data!\nReason: " + ex.Message
                                    + "\nStack: " + ex.StackTrace, "Error!");
                }

                Application.DoEvents();
            }

        }
    }
}
