using System.IO;
using System.Linq;
using IrcClass;
using Fifabot2008.Engine.Reading;
using Xunit;

namespace Fifabot2008.Tests
{
    [Collection("Bot")]
    public class BotRunTests
    {
        static readonly string[] AllOn = { "Auto/Manual", "Gamesettings", "Lineups", "Statistics", "Corners", "Freekicks/Fouls",
                                           "Formation changes", "Player changes", "Demo", "Logging", "Streaming", ":::200" };

        /// <summary>
        /// Drops a connection left by an earlier test, so this Start connects anew.
        /// </summary>
        static void Disconnect()
        {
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
            using (BotSession bot = new BotSession("#connect", new[] { "Streaming" }, password: "secret", watcherNick: "Fifabot08"))
            {
                string join = bot.Start();
                Assert.Matches(@"^:Fifabot08\d{3,6}!Fifabot2008@", join);
                bot.Watcher.Expect("PRIVMSG #connect :", "Soccerbot08 (Version 2.0.1.0)");
                Assert.False(bot.PanelEnabled);
                Assert.True(IrcSettings.isConnected);
            }
        }

        static void Kickoff(BotSession bot)
        {
            bot.Game.Set(bot.SP.SP_HeimTeam, 1);
            bot.Game.Set(bot.SP.SP_AuswTeam, 2);
            bot.Game.Set(bot.SP.SP_HeimFormation, 0);
            bot.Game.Set(bot.SP.SP_AuswFormation, 1);
            bot.Game.Set(bot.SP.SP_Stadion, 1);
            for (int i = 1; i <= 11; i++)
            {
                bot.Game.Set((int)typeof(FifaSpeicherstellen).GetField("SP_Spieler_Heim" + i).GetValue(bot.SP), i);
                bot.Game.Set((int)typeof(FifaSpeicherstellen).GetField("SP_Spieler_Ausw" + i).GetValue(bot.SP), 12 - i);
            }
            bot.Start();
            bot.Watcher.Expect("is watching Host vs Client (Friendly)");
            bot.Clock(50, 1);
        }

        [Fact]
        public void Match_IsCommentedFromPreMatchToTheEnd_AndLogged()
        {
            using (BotSession bot = new BotSession("#match", AllOn))
            {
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

                bot.Game.Set(bot.SP.SP_Nachspielzeit, 150);
                bot.Clock(2700, 1);
                bot.Watcher.Expect("45:00 2 min of injury time.");
                bot.Clock(2750, 1);
                bot.Watcher.Expect("Shots 0:0 || on target 0:0 || corners 0:0");
                bot.Watcher.Expect("Fouls 0:0 || yellow 0:0 || red 0:0");
                bot.Watcher.Expect("45:50 The second half has started: FC Home 0:0 Away United");
                bot.Clock(5400, 1);
                bot.Watcher.Expect("90:00 2 min of injury time.");
                bot.Clock(5400, 0);
                bot.Watcher.Expect("90:00 Full time: FC Home 0:0 Away United");
                bot.Watcher.Expect("Shots 0:0");
                bot.Watcher.Expect("Template by Fifabot2008");

                bot.Click("b_stop");
                bot.Watcher.Expect("PART #match");
                Assert.True(bot.Dialogs.Saw("Bot has been stopped!"));
                Assert.True(bot.PanelEnabled);
                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(bot.Dir, "Logs"), "l_Host_vs_Client_*.log").Single());
                Assert.Contains("|| Host is playing with FC Home (4-4-2) and Client is playing with Away United (4-3-3).", log);
                Assert.Contains("|| The injurytime of the first half is running (2min).", log);
                Assert.Contains("|| The second half has started.", log);
                Assert.Contains("|| The match has ended.", log);
            }
        }
    }
}
