using System;
using System.IO;
using System.Net.Sockets;

namespace IrcClass
{
    /// <summary>
    /// This is the main Class. <br></br>
    /// This class links the IrcConnection and the IrcSettings.
    /// </summary>
    public class IrcKlasse
    {
        /// <summary>
        /// Settings object passed on to the connection.
        /// </summary>
        private IrcSettings mySettings;

        /// <summary>
        /// This variable holds the TCP-Connection
        /// </summary>
        public static TcpClient IrcCon;

        /// <summary>
        /// StreamReader variable for the connection.
        /// </summary>
        public static StreamReader IrcReader;

        /// <summary>
        /// StreamWriter variable for the connection.
        /// </summary>
        public static StreamWriter IrcWriter;

        /// <summary>
        /// Object of the IrcConnection class
        /// </summary>
        public IrcConnection myConnection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Settings">Require a Settings object.</param>
        public IrcKlasse(IrcSettings Settings)
        {
            mySettings = Settings;
            // The connection gets the same settings object, so nickname changes made there are
            // seen here.
            myConnection = new IrcConnection(mySettings);
        }

        // Nachricht, welche beim ersten Beitritt des Channels eingeblendet wird.
        public static String s_BotHello = "\x0002\x00031,0" + ":::" +
                                                " http://www.matchbot.example" + " ::: " +
                                                "#fifabot" + " ::: " + "Soccerbot08 (Version " +
                                                Fifabot2008.Program.BotVersion + ") by Alex \"Kicker`\" Sample" +
                                                " :::\x000F";
    }
}
