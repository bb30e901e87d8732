/*
 * Builds IRC command lines (KICK, PART, MODE, NICK, PRIVMSG, WHOIS, PONG, USER, JOIN and the
 * keep-alive PING) and writes them to the shared static IrcKlasse.IrcWriter. Each command is
 * echoed to the console and then flushed. The static IrcSettings.myChannels list is kept in step
 * with joins and parts, and the static IrcSettings.isConnected flag gates most sends. The
 * instance's own IrcSettings object supplies the server name for pings and receives the new nick
 * from ChangeNick. Every method catches its own exceptions and only prints them, so callers are
 * never told that a send failed.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;
using IrcClass;

namespace IrcNewsBot.Engine.IRC.RFC
{
    public class RFCFunktionen
    {

        /// <summary>
        /// Sent as the keep-alive ping; Pong strips a prefix of its length from an incoming ping.
        /// </summary>
        private const String s_PING = "PING :";

        /// <summary>
        /// Set once by the constructor. IrcPingsender reads Server from it, and ChangeNick writes
        /// Botname to it, while channel state lives in static members of IrcSettings instead.
        /// </summary>
        private IrcSettings mySettings;

        /// <summary>
        /// Kickt einen Nick aus einem Channel
        /// Bsp: Kick("#channel","kicknick","")
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="TheNick"></param>
        /// <param name="Reason"></param>
        public void Kick(String Channel, String TheNick, String Reason)
        {
            // Unlike Part or Join, there is no isConnected check here, so a send without a
            // connection ends in the catch below.
            try
            {
                // With Reason "spam" this writes "KICK #chan bob :spam". An empty reason still
                // leaves the trailing " :".
                IrcKlasse.IrcWriter.WriteLine("KICK " + Channel + " " + TheNick + " :" + Reason);
                Console.WriteLine("KICK " + Channel + " " + TheNick + " :" + Reason);
                IrcKlasse.IrcWriter.Flush();
            }
            catch
            {
                Console.WriteLine("Error: Couldnt de-/op " + TheNick + "!");
            }
        }
        /// <summary>
        /// Kickt einen Nick aus einem Channel
        /// Bsp: Kick("#channel","kicknick")
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="TheNick"></param>
        public void Kick(String Channel, String TheNick)
        {
            try
            {
                // Same as the three-argument overload but sends no reason part at all, e.g. "KICK
                // #chan bob".
                IrcKlasse.IrcWriter.WriteLine("KICK " + Channel + " " + TheNick);
                Console.WriteLine("KICK " + Channel + " " + TheNick);
                IrcKlasse.IrcWriter.Flush();
            }
            catch
            {
                Console.WriteLine("Error: Couldnt de-/op " + TheNick + "!");
            }
        }

        /// <summary>
        /// Leaves an IRC-Channel
        /// </summary>
        /// <param name="TheChannel"></param>
        public void Part(String TheChannel)
        {
            try
            {
                // Without a connection the method returns before touching myChannels, so the
                // tracked list keeps the channel.
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant part channel because there is no active connection!");
                    return;
                }
                

                // PART is sent only for a channel already tracked in myChannels. The match uses
                // exact, case-sensitive string equality on Channel, so "#Chan" does not match
                // "#chan".
                for (int index = 0; index < IrcSettings.myChannels.Count; index++)
                {
                    if (IrcSettings.myChannels[index].Channel == TheChannel)
                    {

                        IrcKlasse.IrcWriter.WriteLine("PART " + TheChannel);
                        Console.WriteLine("PART " + TheChannel);
                        IrcKlasse.IrcWriter.Flush();
                        // Removal happens right after the first match and the method returns at
                        // once, so the loop never continues over the shortened list and any later
                        // duplicate entry stays.
                        IrcSettings.myChannels.Remove(IrcSettings.myChannels[index]);
                        return;
                    }
                }
                // Reached when no tracked entry matched, and also when the list is empty. In that
                // case nothing is written to the server.
                Console.WriteLine("You are not in this channel!");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Just intialises the settings object for further use.
        /// </summary>
        /// <param name="Settings"></param>
        public RFCFunktionen(IrcSettings Settings)
        {
            
            mySettings = Settings;
            

        }


        /// <summary>
        /// Sends Pings to the Server, intervals of 15 seconds
        /// </summary>
        public void IrcPingsender()
        {
            // The flag is checked only once per pass, so after a disconnect the loop can sleep up
            // to 15 s more before it ends. Called directly, this blocks the calling thread for the
            // whole connection.
            while (IrcSettings.isConnected == true)
            {
                try
                {
                    // With Server "irc.example" this writes "PING :irc.example" and then waits
                    // 15000 ms before the next one.
                    IrcKlasse.IrcWriter.WriteLine(s_PING + mySettings.Server);
                    IrcKlasse.IrcWriter.Flush();
                    Thread.Sleep(15000);
                }
                catch
                {
                    // Any failed write or flush ends the loop for good, and the pings are not
                    // restarted from here.
                    Console.WriteLine("Error: Couldnt ping!");
                    return;
                }
            }
        }



        /// <summary>
        /// Executes a Mode change on the Usermode or Channelmode ( Bsp: +o oder -o)
        /// </summary>
        /// <param name="Grant"></param>
        /// <param name="Channel"></param>
        /// <param name="TheNick"></param>
        public void Op(Boolean Grant, String Channel, String TheNick)
        {
            // No isConnected check is made, so writer failures surface only through the catch.
            try
            {
            // Grant true gives "+o" and false gives "-o". For example, Op(true, "#chan", "bob")
            // writes "MODE #chan +o bob", and Op(false, "#chan", "bob") writes "MODE #chan -o
            // bob".
            if (Grant)
            {
                IrcKlasse.IrcWriter.WriteLine("MODE " + Channel + " +o " + TheNick);
                Console.WriteLine("MODE " + Channel + " +o " + TheNick);
                IrcKlasse.IrcWriter.Flush();
            }
            else
            {
                IrcKlasse.IrcWriter.WriteLine("MODE " + Channel + " -o " + TheNick);
                Console.WriteLine("MODE " + Channel + " -o " + TheNick);
                IrcKlasse.IrcWriter.Flush();
            }
            }
            catch
            {
                Console.WriteLine("Error: Couldnt de-/op "+ TheNick +"!");
            }
        }


        /// <summary>
        /// Changes the nick of the Bot
        /// </summary>
        /// <param name="TheBotname"></param>
        public void ChangeNick(String TheBotname)
        {
            try
            {
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant chance nick because there is no active connection!");
                    return;
                }
                // The server's answer is not awaited, so a nick the server refuses still replaces
                // Botname below.
                IrcKlasse.IrcWriter.WriteLine("NICK " + TheBotname);
                Console.WriteLine("NICK " + TheBotname);
                IrcKlasse.IrcWriter.Flush();

                // The stored nick changes only after the write and flush succeeded. An exception
                // before this line leaves the old Botname in place.
                mySettings.Botname = TheBotname;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }



        /// <summary>
        /// Sends a Message to a Nick or Channel.
        /// </summary>
        /// <param name="Ziel"></param>
        /// <param name="Message"></param>
        public void SendMessage(String Ziel, String Message)
        {
            try
            {
                // Join and the password Join also send their greeting through here, so the
                // connection is checked a second time for them.
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant write message because there is no active connection!");
                    return;
                }
                // Ziel may be a nick or a channel. For example, SendMessage("#chan", "hi") writes
                // "PRIVMSG #chan :hi". Everything after " :" is sent as one trailing parameter, so
                // spaces in Message are kept.
                IrcKlasse.IrcWriter.WriteLine("PRIVMSG " + Ziel + " :" + Message);
                Console.WriteLine("PRIVMSG " + Ziel + " :" + Message);
                IrcKlasse.IrcWriter.Flush();
            }
            catch
            {
                Console.WriteLine("Error: Couldnt send message!");
            }
        }

        /// <summary>
        /// Whois a nick
        /// </summary>
        /// <param name="TheNick"></param>
        public void Whois(String TheNick)
        {
            try
            {
                // Only the request is sent. The reply comes back on the server stream and is not
                // read here.
                IrcKlasse.IrcWriter.WriteLine("WHOIS " + TheNick);
                Console.WriteLine("WHOIS " + TheNick);
                IrcKlasse.IrcWriter.Flush();
            }
            catch
            {
                Console.WriteLine("Error: Couldnt whois " + TheNick + "!");
            }
        }


        /// <summary>
        /// Executes the pong method
        /// </summary>
        /// <param name="PingEingang"></param>
        public void Pong(String PingEingang)
        {

            try
            {
                // Drops the first six characters, the length of "PING :", so "PING :irc.example"
                // answers "PONG :irc.example". A line shorter than six characters throws and only
                // the error text is printed.
                IrcKlasse.IrcWriter.WriteLine("PONG :" + PingEingang.Remove(0, s_PING.Length));
                Console.WriteLine("PONG :" + PingEingang.Remove(0, s_PING.Length));
                IrcKlasse.IrcWriter.Flush();
            }
            catch
            {
                Console.WriteLine("Error: Coultn pong!");

            }
        }


        /// <summary>
        /// Executes the login method by sending a bot nick and a real name.
        /// </summary>
        /// <param name="TheBotname"></param>
        /// <param name="TheRealname"></param>
        public void Login(String TheBotname, String TheRealname)
        {
            try
            {
                // Nothing is written when disconnected, so the server never receives USER or NICK
                // from this call.
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant login because there is no active connection!");
                    return;
                }

                // The user name in USER is fixed; the real name and nick are the ones passed in.
                IrcKlasse.IrcWriter.WriteLine("USER Fifabot2008 0 0 :" + TheRealname);
                // USER is written before NICK, and the single Flush below sends both lines
                // together in that order.
                IrcKlasse.IrcWriter.WriteLine("NICK " + TheBotname);
                Console.WriteLine("USER Fifabot2008 0 0 :" + TheRealname);
                Console.WriteLine("NICK " + TheBotname);

                IrcKlasse.IrcWriter.Flush();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }


        /// <summary>
        /// Executes an Ircjoin. Irc channel must begin with "#"!
        /// </summary>
        /// <param name="TheChannel"></param>
        public void Join(String TheChannel)
        {

            try
            {
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant join channel because there is no active connection!");
                    return;
                }

                // The JOIN line is sent before the list is touched. If the write fails, the catch
                // skips the list update and the greeting.
                IrcKlasse.IrcWriter.WriteLine("JOIN " + TheChannel);
                Console.WriteLine("JOIN " + TheChannel);
                IrcKlasse.IrcWriter.Flush();





                // A fresh entry with only the channel name set. Its PW is left at whatever
                // IrcChannel defaults to.
                IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
                Channel.Channel = TheChannel;


                // r becomes true if any tracked entry Equals the new one. Whether two entries with
                // the same name count as equal depends on how IrcChannel defines Equals. The loop
                // does not stop at the first match.
                bool r = false;
                for (int n = 0; n < IrcSettings.myChannels.Count; n++)
                {
                    if (IrcSettings.myChannels[n].Equals(Channel))
                        r = true;
                }

                // The channel is recorded even though the server has not confirmed the join. A
                // refused join therefore still leaves an entry for Part to match later.
                if (!r)
                    IrcSettings.myChannels.Add(Channel);



                // The greeting goes to the joined channel right after the JOIN line, with no wait
                // for the server's reply.
                SendMessage(Channel.Channel, IrcKlasse.s_BotHello);
                Console.WriteLine("Channel HelloMsg written!");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Executes an Ircjoin with password. Irc channel must begin with "#"! Use String.Empty if u want no Password!
        /// </summary>
        /// <param name="TheChannel"></param>
        /// <param name="ThePassword"></param>
        public void Join(String TheChannel, String ThePassword)
        {

            try
            {
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant join channel because there is no active connection!");
                    return;
                }

                // A space and the password follow the channel, as in "JOIN #chan secret". With
                // String.Empty the line is "JOIN #chan " with a trailing space.
                IrcKlasse.IrcWriter.WriteLine("JOIN " + TheChannel + " " + ThePassword);
                Console.WriteLine("JOIN " + TheChannel + " " + ThePassword);
                IrcKlasse.IrcWriter.Flush();





                // The password is stored on the tracked entry as well as sent, so the entry
                // carries both name and PW.
                IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
                Channel.Channel = TheChannel;
                Channel.PW = ThePassword;

                // The same duplicate check as in the one-argument Join. Here PW is also set on the
                // new entry, so any comparison that includes it can treat the same channel with a
                // different password as new.
                bool r = false;
                for (int n = 0; n < IrcSettings.myChannels.Count; n++)
                {
                    if (IrcSettings.myChannels[n].Equals(Channel))
                        r = true;
                }

                if (!r)
                    IrcSettings.myChannels.Add(Channel);



                // This overload also sends the greeting after joining, just like the one-argument
                // Join.
                SendMessage(Channel.Channel, IrcKlasse.s_BotHello);
                Console.WriteLine("Channel HelloMsg written!");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }


        /// <summary>
        /// Does the same as Join(String), joining and recording the channel, but sends no greeting
        /// message afterwards.
        /// </summary>
        public void JoinWithoutHello(String TheChannel)
        {

            try
            {
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant join channel because there is no active connection!");
                    return;
                }

                IrcKlasse.IrcWriter.WriteLine("JOIN " + TheChannel);
                Console.WriteLine("JOIN " + TheChannel);
                IrcKlasse.IrcWriter.Flush();



                // Built only for the duplicate check and the list. The server has already been
                // sent the JOIN line above.
                IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
                Channel.Channel = TheChannel;


                bool r = false;
                for (int n = 0; n < IrcSettings.myChannels.Count; n++)
                {
                    if (IrcSettings.myChannels[n].Equals(Channel))
                        r = true;
                }

                if (!r)
                    IrcSettings.myChannels.Add(Channel);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as Join(String, String), sending the password and storing it on the entry,
        /// but sends no greeting.
        /// </summary>
        public void JoinWithoutHello(String TheChannel, String ThePassword)
        {

            try
            {
                if (IrcSettings.isConnected == false)
                {
                    Console.WriteLine("Error: Cant join channel because there is no active connection!");
                    return;
                }

                // As in the password Join, an empty password leaves a trailing space after the
                // channel name.
                IrcKlasse.IrcWriter.WriteLine("JOIN " + TheChannel + " " + ThePassword);
                Console.WriteLine("JOIN " + TheChannel + " " + ThePassword);
                IrcKlasse.IrcWriter.Flush();



                IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
                Channel.Channel = TheChannel;
                Channel.PW = ThePassword;

                bool r = false;
                for (int n = 0; n < IrcSettings.myChannels.Count; n++)
                {
                    if (IrcSettings.myChannels[n].Equals(Channel))
                        r = true;
                }

                if (!r)
                    IrcSettings.myChannels.Add(Channel);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred! Message: " + ex.Message);
            }
        }



        /// <summary>
        /// Only records the channel in myChannels. Nothing is written to the server, and no
        /// connection is needed.
        /// </summary>
        public void AddChannelToJoin(String TheChannel)
        {
            IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
            Channel.Channel = TheChannel;


            // The duplicate rule is the same Equals-based scan used by the Join methods.
            bool r = false;
            for (int n = 0; n < IrcSettings.myChannels.Count; n++)
            {
                IrcSettings.IrcChannel i = IrcSettings.myChannels[n];
                if (i.Equals(Channel))
                    r = true;
            }

            if (!r)
                IrcSettings.myChannels.Add(Channel);
        }



        /// <summary>
        /// Like the one-argument AddChannelToJoin, but the stored entry also carries the password.
        /// Nothing is sent to the server.
        /// </summary>
        public void AddChannelToJoin(String TheChannel, String ThePassword)
        {
            IrcSettings.IrcChannel Channel = new IrcSettings.IrcChannel();
            Channel.Channel = TheChannel;
            Channel.PW = ThePassword;


            // The scan runs to the end of the list. Only a missing match lets the new entry be
            // added below.
            bool r = false;
            for (int n = 0; n < IrcSettings.myChannels.Count; n++)
            {
                IrcSettings.IrcChannel i = IrcSettings.myChannels[n];
                if (i.Equals(Channel))
                    r = true;
            }

            if (!r)
                IrcSettings.myChannels.Add(Channel);
        }





    }
}
