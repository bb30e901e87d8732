using System;
using System.Text;
using System.IO;
using System.Net.Sockets;
using IrcNewsBot.Engine.IRC.RFC;
using System.Threading;
using System.Security.Permissions;
using System.Security;

namespace IrcClass
{
    /// <summary http="all">
    /// This is the Connection Class for connecting to IRC
    /// </summary>
    public class IrcConnection
    {
        /// <summary>
        /// Settings shared with the protocol helper; nickname changes made in ReadLines are written
        /// back here.
        /// </summary>
        private IrcSettings mySettings;
        public RFCFunktionen myRFC;
        /// <summary>
        /// Set once the channel join has run, so a later line from the server does not join the
        /// channels again.
        /// </summary>
        private bool b_myFirstWrite = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Settings">Here you have to let us know the Settings-Object</param>
        public IrcConnection(IrcSettings Settings)
        {
            // The protocol helper gets this same settings object, so both see the same Botname.
            mySettings = Settings;
            myRFC = new RFCFunktionen(mySettings);
        }

        /// <summary>
        /// Connect to IRC and maybe join one channel.
        /// </summary>
        public void Connect()
        {
            // The connected flag is static, so only one connection can be open across all
            // instances.
            if (IrcSettings.isConnected == true)
            {
                Console.WriteLine("Error: Cant connect because there is already a active connection!");
            }
            else
            {
                ///Create the Connection and Streams
                IrcKlasse.IrcCon = new TcpClient(mySettings.Server, mySettings.Port);
                // Reader and writer share one network stream and use the system ANSI code page,
                // not UTF-8.
                IrcKlasse.IrcReader = new StreamReader(IrcKlasse.IrcCon.GetStream(), Encoding.Default);
                IrcKlasse.IrcWriter = new StreamWriter(IrcKlasse.IrcCon.GetStream(), Encoding.Default);

                ///Change the connection-boolean variable
                // Set before the read loop starts, so a stream the server closes at once still
                // ends with the flag cleared by the loop.
                IrcSettings.isConnected = true;

                ///Start the Thread for the readloop
                Thread myThr = new Thread(new ThreadStart(ReadLines));
                myThr.Start();

                ///Start the Ping-Sender Thread
                Thread myThrPingsender = new Thread(new ThreadStart(myRFC.IrcPingsender));
                // The ping sender starts only after the flag is true.
                myThrPingsender.Start();
            }
        }

        /// <summary>
        /// This is the Readthings from IRC (own Thread)
        /// </summary>
        public void ReadLines()
        {
            // The login is sent only for the first "Register first." notice seen on this read
            // loop.
            bool b_FirstWrite = true;

            string readLine = "";
            try
            {
                // A null line means the server closed the stream; the loop ends and the flag is
                // cleared below.
                while ((readLine = IrcKlasse.IrcReader.ReadLine()) != null)
                {
                    System.Threading.Thread.Sleep(25);
                    Console.WriteLine(readLine);
                    if (readLine.EndsWith("Register first."))
                    {
                        if (b_FirstWrite)
                        {
                            myRFC.Login(mySettings.Botname, mySettings.Realname);
                            b_FirstWrite = false;
                        }
                    }
                    // Any line containing "PING :" is answered, wherever it appears in the line.
                    if (readLine.Contains("PING :"))
                    {
                        myRFC.Pong(readLine);
                    }

                    //Nickname is already in use check!
                    if (readLine.Contains(":Nickname is already in use"))
                    {
                        Random Rnd = new Random();
                        // A random suffix between 100 and 999999 is added to the current name, so
                        // repeated clashes make the name longer each time.
                        mySettings.Botname = mySettings.Botname + Rnd.Next(100, 1000000);
                        Console.WriteLine("The botname already exists on the server changing name to: " + mySettings.Botname);
                        myRFC.ChangeNick(mySettings.Botname);
                    }

                    // Join runs on the bot's +i mode line, or on the first line from the server
                    // name before any join has happened.
                    if (readLine.Contains("MODE " + mySettings.Botname + " +i") || (readLine.Contains(":" + mySettings.Server) == true && b_myFirstWrite == false))
                    {
                        /// Join all Channels in IrcSettings.myChannels
                        int i_AnzahlChannel = IrcSettings.myChannels.Count;

                        // Channels are joined in list order, 100 ms apart, with a further 1 s
                        // pause once all are joined.
                        for (int i = 0; i < i_AnzahlChannel; i++)
                        {
                            myRFC.Join(IrcSettings.myChannels[i].Channel, IrcSettings.myChannels[i].PW);
                            System.Threading.Thread.Sleep(100);
                        }
                        System.Threading.Thread.Sleep(1000);
                        b_myFirstWrite = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
            // Reached on a normal close or on any exception: the connection is closed, so a later
            // Connect can open a new one.
            IrcKlasse.IrcCon.Close();
            IrcSettings.isConnected = false;

        }
    }
}
