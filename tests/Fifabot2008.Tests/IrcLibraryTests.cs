using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using IrcClass;
using IrcNewsBot.Engine.IRC.RFC;
using Xunit;

namespace Fifabot2008.Tests
{
    /// <summary>
    /// This shares IrcKlasse.IrcCon and IrcSettings with the bot tests, so it runs in the same
    /// collection.
    /// </summary>
    [Collection("Bot")]
    public class IrcLibraryTests
    {
        static IrcKlasse Connect(string server, int port, string channel)
        {
            // A connection left from an earlier test is closed and awaited first, so the client
            // starts with no channels.
            if (IrcSettings.isConnected) IrcKlasse.IrcCon.Close();
            Assert.True(TestEnv.WaitUntil(() => !IrcSettings.isConnected));
            FifabotStart.myIrcKlasse = null;
            IrcSettings.myChannels.Clear();
            IrcKlasse irc = new IrcKlasse(new IrcSettings { Server = server, Port = port, Botname = "LibBot", Realname = "Library Bot" });
            irc.myConnection.myRFC.AddChannelToJoin(channel);
            irc.myConnection.Connect();
            return irc;
        }

        [Fact]
        public void Connection_LogsInOnRegisterFirst_AndAnswersPing()
        {
            // Port 0 takes a free port, and the test itself plays the server.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Connect("localhost", ((IPEndPoint)server.LocalEndpoint).Port, "#ping");
            using (TcpClient c = server.AcceptTcpClient())
            {
                StreamReader r = new StreamReader(c.GetStream());
                StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true };
                // The client's first line is a PING. The "451 Register first" answer makes it send
                // USER and then NICK.
                Assert.Equal("PING :localhost", r.ReadLine());
                w.WriteLine(":srv 451 * PING :Register first.");
                Assert.Equal("USER Fifabot2008 0 0 :Library Bot", r.ReadLine());
                Assert.Equal("NICK LibBot", r.ReadLine());
                // The notice itself holds "PING :", and every such line is answered.
                Assert.Equal("PONG :51 * PING :Register first.", r.ReadLine());
                w.WriteLine("PING :token42");
                Assert.Equal("PONG :token42", r.ReadLine());
            }
            // Leaving the using block closes the socket, and the client has to notice this.
            Assert.True(TestEnv.WaitUntil(() => !IrcSettings.isConnected));
            server.Stop();
        }

        [Fact]
        public void Calls_AreSeenByASecondClient_AndPrintAnErrorWhenNotConnected()
        {
            // The WHOIS reply and the error texts only go to the console, so it is captured and
            // put back in the finally block.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Synchronized because the client's reader thread writes from another thread.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                using (IrcWatcher watcher = new IrcWatcher("libwatch"))
                {
                    watcher.Send("JOIN #library");
                    watcher.Expect(":libwatch!", "JOIN #library");
                    RFCFunktionen rfc = Connect("127.0.0.1", TestEnv.IrcPort, "#library").myConnection.myRFC;
                    watcher.Expect(":LibBot!", "JOIN #library");
                    watcher.Expect(":LibBot!", "PRIVMSG #library :", "Soccerbot08");
                    // The watcher joined first and holds op. Handing op to LibBot lets it set
                    // modes and kick.
                    watcher.Send("MODE #library +o LibBot");
                    watcher.Expect("MODE #library +o LibBot");
                    rfc.SendMessage("#library", "hello channel");
                    watcher.Expect(":LibBot!", "PRIVMSG #library :hello channel");
                    rfc.Op(true, "#library", "libwatch");
                    watcher.Expect(":LibBot!", "MODE #library +o libwatch");
                    rfc.Op(false, "#library", "libwatch");
                    watcher.Expect(":LibBot!", "MODE #library -o libwatch");
                    rfc.Kick("#library", "libwatch", "go away");
                    watcher.Expect("KICK #library libwatch :go away");
                    watcher.Send("JOIN #library");
                    watcher.Expect(":libwatch!", "JOIN #library");
                    // Without a reason, the kick reason is the bot's nick.
                    rfc.Kick("#library", "libwatch");
                    watcher.Expect("KICK #library libwatch :LibBot");
                    watcher.Send("JOIN #library");
                    rfc.Whois("libwatch");
                    Assert.True(TestEnv.WaitUntil(() => output.ToString().Contains(" 311 LibBot libwatch watcher 127.0.0.1 * :Watcher")));
                    rfc.ChangeNick("LibBot2");
                    watcher.Expect(":LibBot!", "NICK :LibBot2");
                    rfc.Part("#library");
                    watcher.Expect(":LibBot2!", "PART #library");
                    // Part removes the channel, so a second Part prints an error.
                    Assert.Empty(IrcSettings.myChannels);
                    rfc.Part("#library");
                    Assert.Contains("You are not in this channel!", output.ToString());

                    IrcKlasse.IrcCon.Close();
                    Assert.True(TestEnv.WaitUntil(() => !IrcSettings.isConnected));
                    // After the close, sending prints an error instead of throwing.
                    rfc.SendMessage("#library", "lost");
                    Assert.Contains("Error: Cant write message because there is no active connection!", output.ToString());
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
