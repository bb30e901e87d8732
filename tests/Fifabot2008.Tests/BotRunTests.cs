using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using IrcClass;
using Fifabot2008.Engine.Reading;
using Xunit;

namespace Fifabot2008.Tests
{
    [Collection("Bot")]
    public class BotRunTests
    {
        /// <summary>
        /// Every option line the tests switch on, written as the bot's Settings.dsf; a test
        /// switches an option off by leaving its line out.
        /// </summary>
        static readonly string[] AllOn = { "Auto/Manual", "Gamesettings", "Lineups", "Statistics", "Corners", "Freekicks/Fouls",
                                           "Formation changes", "Player changes", "Demo", "Logging", "Streaming", ":::200" };

        /// <summary>
        /// Drops a connection left by an earlier test, so this Start connects anew.
        /// </summary>
        static void Disconnect()
        {
            // Waiting until isConnected turns false keeps this test from starting while the old
            // connection still counts as open; the two statics below are cleared so no client or
            // channel from an earlier test is left behind.
            if (IrcSettings.isConnected)
            {
                IrcKlasse.IrcCon.Close();
                Assert.True(TestEnv.WaitUntil(() => !IrcSettings.isConnected));
            }
            FifabotStart.myIrcKlasse = null;
            IrcSettings.myChannels.Clear();
        }

        [Fact]
        public void Start_ConnectsLogsInRenamesOnNickInUseJoinsWithPasswordAndGreets()
        {
            Disconnect();
            // The watcher holds the nick the bot is set to use, so the server refuses the bot's
            // nick; the join checked below shows the bot under that nick with 3 to 6 digits added.
            using (BotSession bot = new BotSession("#connect", new[] { "Streaming" }, password: "secret", watcherNick: "Fifabot08"))
            {
                string join = bot.Start();
                Assert.Matches(@"^:Fifabot08\d{3,6}!Fifabot2008@", join);
                bot.Watcher.Expect("PRIVMSG #connect :", "Soccerbot08 (Version 2.0.1.0)");
                // While the bot runs its settings panel stays disabled; PanelEnabled gives up
                // after 2 seconds, so false here means still disabled after that wait.
                Assert.False(bot.PanelEnabled);
                Assert.True(IrcSettings.isConnected);
            }
        }

        static void Kickoff(BotSession bot, bool streaming = true)
        {
            // Team 1, team 2, formation 0, formation 1 and stadium 1 are posted as FC Home, Away
            // United, 4-4-2, 4-3-3 and Sample Park, as the match test expects.
            bot.Game.Set(bot.SP.SP_HeimTeam, 1);
            bot.Game.Set(bot.SP.SP_AuswTeam, 2);
            bot.Game.Set(bot.SP.SP_HeimFormation, 0);
            bot.Game.Set(bot.SP.SP_AuswFormation, 1);
            bot.Game.Set(bot.SP.SP_Stadion, 1);
            for (int i = 1; i <= 11; i++)
            {
                // The slot addresses are fields named SP_Spieler_Heim1 to 11 and SP_Spieler_Ausw1
                // to 11, read by name through reflection. Home slot i gets player i and away slot
                // i gets 12 - i, so home slot 1 is Oliver Keeper and away slot 1, the away keeper,
                // gets player 11, Sven Captain, who is also home slot 11.
                bot.Game.Set((int)typeof(FifaSpeicherstellen).GetField("SP_Spieler_Heim" + i).GetValue(bot.SP), i);
                bot.Game.Set((int)typeof(FifaSpeicherstellen).GetField("SP_Spieler_Ausw" + i).GetValue(bot.SP), 12 - i);
            }
            bot.Start();
            // With streaming on, the pre-match post in the channel shows the bot has read the
            // match; without it nothing is posted, so the log is polled instead.
            if (streaming)
                bot.Watcher.Expect("is watching " + AusgabeVariablen.Host + " vs Client (Friendly)");
            else
                Assert.True(TestEnv.WaitUntil(() => bot.Log().Contains("The Match will begin soon.")));
            // 50 seconds with status 1 is what the tests below see posted as 00:50 Kick-off.
            bot.Clock(50, 1);
        }

        [Fact]
        public void Match_IsCommentedFromPreMatchToTheEnd_AndLogged()
        {
            using (BotSession bot = new BotSession("#match", AllOn))
            {
                // These values are posted as game Pro, keeper Semi pro, speed Fast, injury On and
                // 6min a half.
                bot.Game.Set(bot.SP.SP_GameSchwierigkeit, 2);
                bot.Game.Set(bot.SP.SP_KeeperSchwierigkeit, 1);
                bot.Game.Set(bot.SP.SP_Schnelligkeit, 2);
                bot.Game.Set(bot.SP.SP_Verletztungen, 1);
                bot.Game.Set(bot.SP.SP_Spielzeit, 6);
                // The first input-settings marker, with its flag 8 bytes before it.
                bot.Game.Set(10113024 + 100, "OPTIONS/MANUAL_THROUGH_PASS");
                bot.Game.Set(10113024 + 92, 1);
                Kickoff(bot);

                bot.Watcher.Expect("Input settings: 1. manupass On manucross On || 2. manupass Off");
                bot.Watcher.Expect("Input settings: 5. manupass Off");
                bot.Watcher.Expect("Game settings: speed Fast || keeper Semi pro || game Pro || injury On || time/half 6min");
                bot.Watcher.Expect("Home players || keeper: Oliver Keeper || player1: Tim Back", "player10: Sven Captain");
                bot.Watcher.Expect("Away players || keeper: Sven Captain");
                bot.Watcher.Expect("Host plays FC Home (4-4-2), Client plays Away United (4-3-3) at Sample Park.");
                bot.Watcher.Expect("00:50 Kick-off! FC Home - Away United");

                // 150 seconds of injury time are posted as 2 min, and logged as 2min, once the
                // clock reaches 2700 seconds, 45:00.
                bot.Game.Set(bot.SP.SP_Nachspielzeit, 150);
                bot.Clock(2700, 1);
                bot.Watcher.Expect("45:00 2 min of injury time.");
                // 2750 seconds, 45:50, starts the second half; the half-time statistics are posted
                // before that line, so they are expected first.
                bot.Clock(2750, 1);
                bot.Watcher.Expect("Shots 0:0 || on target 0:0 || corners 0:0");
                bot.Watcher.Expect("Fouls 0:0 || yellow 0:0 || red 0:0");
                bot.Watcher.Expect("45:50 The second half has started: FC Home 0:0 Away United");
                bot.Clock(5400, 1);
                bot.Watcher.Expect("90:00 2 min of injury time.");
                // Status 0 at 90:00 ends the match: the result, the statistics and the template
                // footer are posted in that order.
                bot.Clock(5400, 0);
                bot.Watcher.Expect("90:00 Full time: FC Home 0:0 Away United");
                bot.Watcher.Expect("Shots 0:0");
                bot.Watcher.Expect("Template by Fifabot2008");

                // Stopping leaves the channel, opens a message box that Dialogs closes, and
                // enables the settings panel again.
                bot.Click("b_stop");
                bot.Watcher.Expect("PART #match");
                Assert.True(bot.Dialogs.Saw("Bot has been stopped!"));
                Assert.True(bot.PanelEnabled);
                // Single requires exactly one log for this match, named after host and client.
                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(bot.Dir, "Logs"), "l_Host_vs_Client_*.log").Single());
                Assert.Contains("|| Host is playing with FC Home (4-4-2) and Client is playing with Away United (4-3-3).", log);
                Assert.Contains("|| The injurytime of the first half is running (2min).", log);
                Assert.Contains("|| The second half has started.", log);
                Assert.Contains("|| The match has ended.", log);
            }
        }

        [Fact]
        public void Events_ArePostedAndLogged_AnOptionOffStaysSilent_AndTheMatchEndResetsBaselines()
        {
            // AllOn has no offside option, so the offside count set below must reach neither
            // channel nor log; the three options removed here keep the pre-match posts out of the
            // lines this test waits through.
            string[] noOffsides = AllOn.Where(o => o != "Gamesettings" && o != "Lineups" && o != "Auto/Manual").ToArray();
            using (BotSession bot = new BotSession("#events", noOffsides))
            {
                Kickoff(bot);
                bot.Watcher.Expect("00:50 Kick-off!");
                bot.Clock(600, 1);
                // Scorer 6 is Paul Striker; the goal is posted at the clock's 600 seconds as
                // 10:00.
                bot.Game.Set(bot.SP.SP_Torschütze, 6);
                bot.Game.Set(bot.SP.SP_HeimTore, 1);
                // \x0003 followed by 4 is the IRC colour code for red and \x000F ends the
                // formatting, so only GOAL is coloured.
                bot.Watcher.Expect("10:00 \x00034GOAL\x000F for FC Home by Paul Striker! 1:0");
                // Both shots below are posted from 37 m with the ball left at this position.
                bot.Game.Set(bot.SP.SP_BallX, -1000f);
                bot.Game.Set(bot.SP.SP_BallY, -500f);
                bot.Game.Set(bot.SP.SP_TorSchüsseHeim, 1);
                bot.Game.Set(bot.SP.SP_SchüsseHeim, 1);
                bot.Watcher.Expect("FC Home shoots on target from 37 m.");
                bot.Game.Set(bot.SP.SP_SchüsseAusw, 1);
                bot.Watcher.Expect("Away United shoots from 37 m.");
                // With no offside option on, this change must not be posted; the corner set next
                // is the line the watcher waits for.
                bot.Game.Set(bot.SP.SP_AbseitsHeim, 1);
                bot.Game.Set(bot.SP.SP_EckenHeim, 1);
                bot.Watcher.Expect("Corner for FC Home.");
                bot.Game.Set(bot.SP.SP_GelbAusw, 1);
                bot.Watcher.Expect("Yellow card for Away United.");
                bot.Game.Set(bot.SP.SP_RotHeim, 1);
                bot.Watcher.Expect("Red card for FC Home.");
                bot.Game.Set(bot.SP.SP_FreistoßAusw, 1);
                bot.Watcher.Expect("Free kick for Away United.");
                bot.Game.Set(bot.SP.SP_ElfmeterHeim, 1);
                bot.Watcher.Expect("Penalty for FC Home!");
                // Formation 2 is posted as 3-5-2, and home slot 11 changed to player 9 as Tom Sub
                // replacing Sven Captain.
                bot.Game.Set(bot.SP.SP_AuswFormation, 2);
                bot.Watcher.Expect("Away United changes to 3-5-2.");
                bot.Game.Set(bot.SP.SP_Spieler_Heim11, 9);
                bot.Watcher.Expect("FC Home: Tom Sub replaces Sven Captain.");
                bot.Game.Set(bot.SP.SP_EckenAusw, 1);
                bot.Watcher.Expect("Corner for Away United.");
                Assert.Empty(bot.Watcher.Since("offside"));
                // Each reader closes the handle it opened on the game, so at most the two reading
                // threads hold one each.
                Assert.InRange(bot.Game.OpenHandles(), 0, 2);

                // The full-time summary counts every event set above, home first: one shot each,
                // one corner each, a yellow for Away United and a red for FC Home.
                bot.Clock(5400, 0);
                bot.Watcher.Expect("Full time: FC Home 1:0 Away United");
                bot.Watcher.Expect("Shots 1:1 || on target 1:0 || corners 1:1");
                bot.Watcher.Expect("Fouls 0:1 || yellow 0:1 || red 1:0");
                // After the match the bot sets these compared-against counts and the shown score
                // back to zero, so the next match does not see this one's events as new; they are
                // polled, since the reset need not be done when the summary arrives.
                Assert.True(TestEnv.WaitUntil(() => Tore.i_HeimTorDavor == 0 && Ecken.i_HeimEckenDavor == 0 && Karten.i_HeimRotDavor == 0
                                                    && Elfmeter.i_HeimElfmeterDavor == 0 && AusgabeVariablen.Tore_Heim == "0"));

                // The log lines carry the bot's own wording for each event, with the current
                // minute in the formation change.
                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(bot.Dir, "Logs")).Single());
                foreach (string line in new[] { "Host FC Home 1:0 Away United Client|| The hometeam has scored!!!!", "The hometeam shoots on the target!!!!",
                                                "The awayteam shoots!!!!", "The hometeam gets a corner!!!!", "The awayteam gets a yellow card!!!!",
                                                "The hometeam gets a red card!!!!", "The awayteam gets a freekick!!!!", "The hometeam gets a penalty!!!!",
                                                "The awayteam changes its formation to 3-5-2 (10. min)!!!!", "hometeam replaces Sven Captain with Tom Sub!!!!" })
                    Assert.Contains(line, log);
                Assert.DoesNotContain("offside", log);
            }
        }

        [Fact]
        public void Overtime_Shootout_AndClosingTheWindowWritesTheLogAndTheDemoForTheViewer()
        {
            // EADL makes FifaSpeicherstellen give another set of addresses, and the host name
            // holds characters that the file names below replace with underscores.
            using (BotSession bot = new BotSession("#shootout", new[] { "Streaming", "Logging", "Demo", ":::200" }, edition: "EADL", host: "Host:1?"))
            {
                Kickoff(bot);
                bot.Watcher.Expect("00:50 Kick-off!");
                bot.Game.Set(bot.SP.SP_BallX, 12.7f);
                bot.Game.Set(bot.SP.SP_HeimSpieler1X, -2800f);
                bot.Game.Set(bot.SP.SP_AuswSpieler11Y, 1900.5f);
                // Past 90:00 with a 0:0 score and status still 1 the match goes to overtime; 5500,
                // 6400 and 7200 seconds are posted as 91:40, 106:40 and 120:00.
                bot.Clock(5500, 1);
                bot.Watcher.Expect("91:40 Overtime: FC Home 0:0 Away United");
                bot.Clock(6400, 1);
                bot.Watcher.Expect("106:40 Second half of the overtime");
                // With the shootout flag set, 120:00 is posted as the penalty shootout.
                bot.Game.Set(bot.SP.SP_Elferschiessen, 1);
                bot.Clock(7200, 1);
                bot.Watcher.Expect("120:00 Penalty shootout: FC Home - Away United");
                bot.Game.Set(bot.SP.SP_ElferSchütze, 7);
                // Shooter 7 is Ben Runner; one away shootout goal is posted as 0:1, and the final
                // line puts the shootout score between the goals of normal play.
                bot.Game.Set(bot.SP.SP_AuswElferTore, 1);
                bot.Watcher.Expect("Ben Runner scores the penalty for Away United: 0:1");
                bot.Clock(7200, 0);
                bot.Watcher.Expect("Full time after the shootout: FC Home 0 (0:1) 0 Away United");
                bot.Watcher.Expect("Template by Fifabot2008");
                Assert.True(TestEnv.WaitUntil(() => !Elfmeter.b_WasShootout));

                // Closing the window stops the bot and writes its log and demo.
                bot.Form.Close();
                Assert.True(FifabotStart.b_StopBot);
                // A colon and a question mark cannot stand in a Windows file name.
                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(bot.Dir, "Logs"), "l_Host_1__vs_Client_*.log").Single());
                Assert.Single(Regex.Matches(log, "The second half of the overtime has started."));
                Assert.Single(Regex.Matches(log, "The penalty shootout has started."));
                Assert.Contains("The match has ended after shootouts.", log);
                string[] demo = File.ReadAllLines(Directory.GetFiles(Path.Combine(bot.Dir, "Demos"), "d_Host_1__vs_Client_*.demo").Single());
                Assert.Equal("300,Host,Client,1,0,2,1", demo[0]);
                string[] last = demo.Last().Split(',');
                Assert.Equal(51, last.Length);
                // Positions are written without their fractions: ball X 12.7 appears as 12 at
                // index 3, -2800 at index 6 and away player 11 Y 1900.5 as 1900 at index 49; index
                // 0 is the clock, 7200.
                Assert.Equal(new[] { "7200", "0", "0", "12", "0", "0", "-2800" }, last.Take(7).ToArray());
                Assert.Equal("1900", last[49]);
            }
        }

        [Fact]
        public void LoggingAlone_LogsThisMatchsLineups_AndEachSubstitutionOnce()
        {
            // As after a fresh start: no line-up is known before the kick-off.
            foreach (System.Reflection.FieldInfo f in typeof(AusgabeVariablen).GetFields().Where(f => Regex.IsMatch(f.Name, @"^Spieler_(Heim|Ausw)\d+$")))
                f.SetValue(null, null);
            // Only Logging writes output here, so Kickoff is told not to wait for a channel post,
            // and the cleared line-ups show that the logged ones come from this match.
            using (BotSession bot = new BotSession("#logonly", new[] { "Lineups", "Player changes", "Logging", ":::200" }))
            {
                Kickoff(bot, streaming: false);
                Assert.True(TestEnv.WaitUntil(() => bot.Log().Contains("The match is started.")));
                // Slot 11 stays at player 9 from here to the end, yet the log must name the
                // substitution only once.
                bot.Game.Set(bot.SP.SP_Spieler_Heim11, 9);
                Assert.True(TestEnv.WaitUntil(() => bot.Log().Contains("hometeam replaces Sven Captain with Tom Sub!!!!")));
                bot.Clock(2700, 1);
                bot.Clock(2750, 1);
                Assert.True(TestEnv.WaitUntil(() => bot.Log().Contains("The second half has started.")));

                bot.Click("b_stop");
                Assert.True(bot.Dialogs.Saw("Bot has been stopped!"));
                string log = bot.Log();
                Assert.Contains("Home players || keeper: Oliver Keeper || player1: Tim Back", log);
                Assert.Contains("Away players || keeper: Sven Captain", log);
                Assert.Single(Regex.Matches(log, "replaces"));
            }
        }

        [Fact]
        public void GameClosing_StopsTheBot_LeavesTheChannel_AndGivesTheFieldsBack()
        {
            using (BotSession bot = new BotSession("#closing", new[] { "Streaming" }))
            {
                bot.Start();
                bot.Watcher.Expect("is watching Host vs Client");
                bot.Game.Dispose();
                bot.Watcher.Expect("Fifa has been closed!");
                bot.Watcher.Expect("PART #closing");
                Assert.True(bot.Dialogs.Saw("Bot has been stopped because of Fifa08 close!"));
                Assert.True(bot.PanelEnabled);
                Assert.False(FifabotStart.b_ReActivatePanel);
            }
        }
    }
}
