using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fifabot2008.Engine.Reading;
using Fifabot2008.Engine.Templates;
using Xunit;

namespace Fifabot2008.Tests
{
    /// <summary>
    /// Not in the "Bot" collection, but the assembly disables parallel runs, so it never overlaps
    /// the bot tests.
    /// </summary>
    public class SettingsAndDataTests
    {
        [Fact]
        public void Options_SaveWritesSettingsAndReopeningRestoresThem()
        {
            string dir = TestEnv.NewAppPath();
            using (Options o = new Options())
            {
                CheckedListBox list = TestEnv.Find<CheckedListBox>(o, "checklist_options");
                list.SetItemChecked(list.Items.IndexOf("Corners"), true);
                list.SetItemChecked(list.Items.IndexOf("Player changes"), true);
                TestEnv.Find<CheckBox>(o, "cb_stream").Checked = true;
                TestEnv.Find<CheckBox>(o, "cb_demo").Checked = true;
                TestEnv.Find<ComboBox>(o, "combo_ms").Text = "500";
                o.Show();
                TestEnv.Find<Button>(o, "b_save").PerformClick();
            }
            // Saved order: the checked list items, then Demo and Streaming, then ":::" with the ms
            // value. Logging is unchecked, so it has no line.
            Assert.Equal(new[] { "Corners", "Player changes", "Demo", "Streaming", ":::500" },
                         File.ReadAllLines(Path.Combine(dir, "Data", "Settings.dsf")));

            using (Options o = new Options())
            {
                CheckedListBox list = TestEnv.Find<CheckedListBox>(o, "checklist_options");
                Assert.Equal(new object[] { "Corners", "Player changes" }, new System.Collections.ArrayList(list.CheckedItems).ToArray());
                Assert.True(TestEnv.Find<CheckBox>(o, "cb_stream").Checked);
                Assert.False(TestEnv.Find<CheckBox>(o, "cb_logging").Checked);
                Assert.Equal("500", TestEnv.Find<ComboBox>(o, "combo_ms").Text);
            }
        }

        [Fact]
        public void Start_ReadsSettingsIntoFlags_AndABrokenTemplateStopsTheStart()
        {
            string dir = TestEnv.NewAppPath();
            // b_Abseits starts false and b_Stream starts true. This shows that the file both sets
            // and clears flags.
            File.WriteAllLines(Path.Combine(dir, "Data", "Settings.dsf"), new[] { "Corners", "Offsides", "Lineups", "Logging", ":::200" });
            // The first line lacks its closing quote.
            File.WriteAllText(Path.Combine(dir, "broken.tpl"), "[TEMPLATE]\n-PreMatch-\n1=\"no end quote\n-END-\n[/TEMPLATE]\n");
            FifaReader.b_Abseits = false;
            FifabotStart.b_Stream = true;

            using (Dialogs dialogs = new Dialogs())
            using (FifabotStart form = new FifabotStart())
            {
                form.Show();
                TestEnv.Find<TextBox>(form, "tb_template").Text = Path.Combine(dir, "broken.tpl");
                TestEnv.Find<Button>(form, "b_start").PerformClick();

                Assert.True(dialogs.Saw("problem while reading out the tpl"));
                Assert.True(dialogs.Saw("has not been started"));
                // The start was refused, so the panel stays enabled.
                Assert.True(TestEnv.Find<Panel>(form, "panel_settings").Enabled);
            }
            // The flags are read from the settings even though the template stops the start.
            Assert.True(FifaReader.b_Ecken && FifaReader.b_Abseits && FifaReader.b_Aufstellungen && FifabotStart.b_Loggen);
            Assert.False(FifaReader.b_Freistoss || FifaReader.b_Statistik || FifabotStart.b_Stream || FifabotStart.b_Demo);
            Assert.Equal(200, FifaReader.ThreadSleeper);
        }

        [Fact]
        public void Template_LoadsShippedFile_ConvertsMarkers_AndFillsPlaceholders()
        {
            string dir = TestEnv.NewAppPath();
            TemplateReader tpl = new TemplateReader(Path.Combine(dir, "Data", "Templates", "Default.tpl"));
            Assert.True(tpl.Read());
            Assert.True(tpl.LoadedTemplate);
            // Template markers become IRC control codes: \x02 bold, \x03 with a color number, \x0F
            // reset.
            Assert.StartsWith("\x0002Fifabot2008\x000F", tpl.TPL_PreMatch[0]);
            // An empty template line stays as an empty string.
            Assert.Equal("", tpl.TPL_PreMatch[1]);
            Assert.Equal(2, tpl.TPL_Statistics.Length);

            AusgabeVariablen.Team_HeimName = "FC Home";
            AusgabeVariablen.Tore_Heim = "2";
            AusgabeVariablen.Tore_Ausw = "1";
            AusgabeVariablen.Torschuetze = "Paul Striker";
            AusgabeVariablen.Spielzeit = "12:34";
            // Placeholders are filled from the AusgabeVariablen statics.
            Assert.Equal("12:34 \x00034GOAL\x000F for FC Home by Paul Striker! 2:1", TemplateReader.VarErsetzten(tpl.TPL_HomeGoal[0]));
        }

        [Fact]
        public void Template_MissingFileOrEmptySection_IsRefused()
        {
            string dir = TestEnv.NewAppPath();
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.False(new TemplateReader(Path.Combine(dir, "none.tpl")).Read());
                Assert.True(dialogs.Saw("doesn't exist"));
            }
            string emptyGoal = File.ReadAllText(Path.Combine(dir, "Data", "Templates", "Default.tpl"))
                                   .Replace("1=\"<Time> <c>4GOAL<o> for <HomeTeam>", "1=\"\";\n2=\"x");
            File.WriteAllText(Path.Combine(dir, "empty.tpl"), emptyGoal);
            TemplateReader tpl = new TemplateReader(Path.Combine(dir, "empty.tpl"));
            Assert.False(tpl.Read());
            Assert.False(tpl.LoadedTemplate);

            // A section left out entirely, whose offside events would find no text.
            string noOffside = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(dir, "Data", "Templates", "Default.tpl")),
                                                                            "-HomeOffside-[^-]*-END-", "");
            File.WriteAllText(Path.Combine(dir, "nooffside.tpl"), noOffside);
            Assert.DoesNotContain("HomeOffside", noOffside);
            tpl = new TemplateReader(Path.Combine(dir, "nooffside.tpl"));
            Assert.False(tpl.Read());
            Assert.False(tpl.LoadedTemplate);
        }

        [Fact]
        public void Datenbank_LooksUpNamesByWholeId()
        {
            TestEnv.NewAppPath();
            Datenbank db = new Datenbank();
            // Ids are matched whole, so "1" and "10" give different players.
            Assert.Equal("Oliver Keeper", db.GetSpieler("1"));
            Assert.Equal("Ali Libero", db.GetSpieler("10"));
            Assert.Equal("Away United", db.GetTeam("2"));
            Assert.Equal("4-3-3", db.GetFormation("1"));
            Assert.Equal("Sample Park", db.GetStadion("1"));
            // An unknown id gives "Error!".
            Assert.Equal("Error!", db.GetTeam("99"));
        }

        [Fact]
        public void GameEdition_PicksTheAddressTable()
        {
            FifaSpeicherstellen dvd = new FifaSpeicherstellen(FifaSpeicherstellen.FifaVersion.DVD);
            FifaSpeicherstellen eadl = new FifaSpeicherstellen(FifaSpeicherstellen.FifaVersion.EADL);
            FifaSpeicherstellen dd = new FifaSpeicherstellen(FifaSpeicherstellen.FifaVersion.DD);
            foreach (System.Reflection.FieldInfo f in typeof(FifaSpeicherstellen).GetFields())
            {
                // Every EADL address is the DVD one minus 4096, and DD uses the same table as
                // EADL.
                Assert.Equal((int)f.GetValue(dvd) - 4096, (int)f.GetValue(eadl));
                Assert.Equal(f.GetValue(eadl), f.GetValue(dd));
            }
            Assert.Equal(13759276, dvd.SP_Zeit);
        }

        [Fact]
        public void Screenshots_AreTakenAtTheGameResolution_AndBrowsed()
        {
            TestEnv.NewAppPath();
            using (Dialogs dialogs = new Dialogs())
            using (Game game = new Game())
            using (FifabotStart form = new FifabotStart())
            {
                form.Show();
                TestEnv.Find<Button>(form, "b_showpics").PerformClick();
                Assert.True(dialogs.Saw("There are no screenshots yet!"));

                FifaSpeicherstellen sp = new FifaSpeicherstellen(FifaSpeicherstellen.FifaVersion.DVD);
                // The preview is scaled to 160 high. 320x240 gives 320*160/240 = 213.3, shown as
                // 213. 160x240 gives 106.7, shown as 107.
                game.Set(sp.SP_AuflösungX, 320);
                game.Set(sp.SP_AuflösungY, 240);
                TestEnv.Find<Button>(form, "b_screenshot").PerformClick();
                game.Set(sp.SP_AuflösungX, 160);
                TestEnv.Find<Button>(form, "b_screenshot").PerformClick();
                TestEnv.Find<Button>(form, "b_showpics").PerformClick();

                ShowTakenPics pics = Application.OpenForms.OfType<ShowTakenPics>().Single();
                Assert.Equal("Screenviewer (Screen 1/2)", pics.Text);
                Assert.Equal(new System.Drawing.Size(213, 160), TestEnv.Find<PictureBox>(pics, "pic_preview").Image.Size);
                TestEnv.Find<Button>(pics, "b_next").PerformClick();
                Assert.Equal("Screenviewer (Screen 2/2)", pics.Text);
                Assert.Equal(new System.Drawing.Size(107, 160), TestEnv.Find<PictureBox>(pics, "pic_preview").Image.Size);
                TestEnv.Find<Button>(pics, "b_next").PerformClick();
                // Past the last screenshot a dialog appears and the viewer stays on screen 2, so
                // Prev goes back to 1.
                Assert.True(dialogs.Saw("There are no more screenshots!"));
                TestEnv.Find<Button>(pics, "b_prev").PerformClick();
                Assert.Equal("Screenviewer (Screen 1/2)", pics.Text);
                pics.Dispose();
            }
        }
    }
}
