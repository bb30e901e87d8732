using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IrcClass;
using ProcessMemoryReaderLib;
using Fifabot2008.Engine.Reading;
using Fifabot2008.Engine.Templates;
using Fifabot2008.Engine.Tools;

namespace Fifabot2008
{
    /// <summary>
    /// Main window: the bot's settings, Start/Stop, the options and the screenshots.
    /// </summary>
    public partial class FifabotStart : Form
    {
        /// <summary>
        /// Raised by Stop; the reader threads leave the channel and end when they see it.
        /// </summary>
        public static bool b_StopBot = false;
        /// <summary>
        /// Raised by FifaReader when the game closed; the timer then gives the fields back.
        /// </summary>
        public static bool b_ReActivatePanel = false;
        /// <summary>
        /// The outputs chosen in Options (Streaming, Logging, Demo), read from Settings.dsf at Start.
        /// </summary>
        public static bool b_Stream = false, b_Loggen = false, b_Demo = false;

        public static IrcKlasse myIrcKlasse;
        public static FifaSpeicherstellen.FifaVersion myFifaVersion = FifaSpeicherstellen.FifaVersion.DVD;
        public static TemplateReader myTPL;
        public static Logger myLog;

        private List<Bitmap> myPics = new List<Bitmap>();
        /// <summary>
        /// True from a successful Start until the bot is stopped, so a stop is handled once.
        /// </summary>
        private bool b_Running = false;

        public FifabotStart()
        {
            InitializeComponent();
            combo_version.SelectedIndex = 0;
            // Relative paths with backslashes are not found under Mono, so the shipped template is
            // named from the program's folder like every other Data file.
            tb_template.Text = Program.AppPath + "\\Data\\Templates\\Default.tpl";
        }

        /// <summary>
        /// Sends one non-empty variant of slots 0 to 9, filled in, to the first channel.
        /// </summary>
        public static void SendTemplate(string[] Templates)
        {
            Random r = new Random();
            int i_Template = r.Next(0, 10);
            while (Templates[i_Template] == "")
            {
                i_Template = r.Next(0, 10);
                Application.DoEvents();
            }
            myIrcKlasse.myConnection.myRFC.SendMessage(IrcSettings.myChannels[0].Channel, TemplateReader.VarErsetzten(Templates[i_Template]));
        }

        /// <summary>
        /// Reads the lines that Options writes into the output and announcement flags.
        /// </summary>
        private void LoadSettings()
        {
            b_Stream = b_Loggen = b_Demo = false;
            FifaReader.b_AutoManuell = FifaReader.b_Spieleinstellungen = FifaReader.b_Aufstellungen = false;
            FifaReader.b_Statistik = FifaReader.b_Ecken = FifaReader.b_Abseits = FifaReader.b_Freistoss = false;
            FifaReader.b_FormationsAenderung = FifaReader.b_SpielerAenderung = false;
            FifaReader.ThreadSleeper = 300;

            if (!File.Exists(Program.AppPath + "\\Data\\Settings.dsf"))
                return;

            StreamReader sr = new StreamReader(Program.AppPath + "\\Data\\Settings.dsf");
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                switch (line)
                {
                    case "Streaming": b_Stream = true; break;
                    case "Logging": b_Loggen = true; break;
                    case "Demo": b_Demo = true; break;
                    case "Auto/Manual": FifaReader.b_AutoManuell = true; break;
                    case "Gamesettings": FifaReader.b_Spieleinstellungen = true; break;
                    case "Lineups": FifaReader.b_Aufstellungen = true; break;
                    case "Statistics": FifaReader.b_Statistik = true; break;
                    case "Corners": FifaReader.b_Ecken = true; break;
                    case "Offsides": FifaReader.b_Abseits = true; break;
                    case "Freekicks/Fouls": FifaReader.b_Freistoss = true; break;
                    case "Formation changes": FifaReader.b_FormationsAenderung = true; break;
                    case "Player changes": FifaReader.b_SpielerAenderung = true; break;
                }
                if (line.StartsWith(":::"))
                    FifaReader.ThreadSleeper = Convert.ToInt32(line.Remove(0, 3));
            }
            sr.Close();
        }

        private void b_start_Click(object sender, EventArgs e)
        {
            LoadSettings();

            myTPL = new TemplateReader(tb_template.Text);
            if (!myTPL.Read())
            {
                MessageBox.Show("The template could not be loaded, the bot has not been started!", "Error!");
                return;
            }

            AusgabeVariablen.Host = tb_host.Text;
            AusgabeVariablen.Client = tb_client.Text;
            AusgabeVariablen.Matchtype = tb_matchtype.Text;
            myFifaVersion = (FifaSpeicherstellen.FifaVersion)combo_version.SelectedIndex;

            try
            {
                if (myIrcKlasse == null)
                {
                    IrcSettings mySettings = new IrcSettings();
                    mySettings.Server = tb_server.Text;
                    mySettings.Port = Convert.ToInt32(tb_port.Text);
                    mySettings.Botname = tb_botname.Text;
                    mySettings.Realname = tb_realname.Text;
                    myIrcKlasse = new IrcKlasse(mySettings);
                }

                // Still connected from an earlier start: only the channel is joined again.
                if (IrcSettings.isConnected)
                    myIrcKlasse.myConnection.myRFC.Join(tb_channel.Text, tb_channelpw.Text);
                else
                {
                    myIrcKlasse.myConnection.myRFC.AddChannelToJoin(tb_channel.Text, tb_channelpw.Text);
                    myIrcKlasse.myConnection.Connect();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error while connecting to IRC!\nReason: " + ex.Message, "Error!");
                return;
            }

            if (b_Loggen)
                myLog = new Logger();

            b_StopBot = false;
            new FifaReader();
            b_Running = true;
            panel_settings.Enabled = false;
        }

        private void b_stop_Click(object sender, EventArgs e)
        {
            b_StopBot = true;
            StopBot();
        }

        /// <summary>
        /// Closing the window stops the bot as the Stop button does; Program.Main then ends the
        /// process, whose IRC and reader threads would keep it alive.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            b_stop_Click(this, e);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Closes the log, writes the demo and gives the fields back.
        /// </summary>
        private void StopBot()
        {
            if (!b_Running)
                return;
            b_Running = false;
            if (b_Loggen && myLog != null)
                myLog.CloseStream();
            if (b_Demo && Demo.Fifa08Demo.Count > 0)
                WriteDemo();
            panel_settings.Enabled = true;
        }

        /// <summary>
        /// Writes the recorded lines to Demos\d_host_vs_client_h_m_s.demo, the file the Viewer
        /// replays.
        /// </summary>
        private void WriteDemo()
        {
            if (!Directory.Exists(Program.AppPath + @"\Demos"))
                Directory.CreateDirectory(Program.AppPath + @"\Demos");

            string host = AusgabeVariablen.Host, client = AusgabeVariablen.Client;
            foreach (char c in "|`´\"°$§#/\\&*'<>:?")
            {
                host = host.Replace(c, '_');
                client = client.Replace(c, '_');
            }
            DateTime now = DateTime.Now;
            File.WriteAllLines(Program.AppPath + @"\Demos\d_" + host + "_vs_" + client + "_" + now.Hour + "_" + now.Minute + "_" + now.Second + ".demo", Demo.Fifa08Demo.ToArray());
        }

        private void timer_panel_Tick(object sender, EventArgs e)
        {
            if (b_ReActivatePanel)
            {
                StopBot();
                b_ReActivatePanel = false;
            }
        }

        private void b_options_Click(object sender, EventArgs e)
        {
            new Options().ShowDialog();
        }

        private void b_browse_Click(object sender, EventArgs e)
        {
            if (open_template.ShowDialog() == DialogResult.OK)
                tb_template.Text = open_template.FileName;
        }

        /// <summary>
        /// Takes a screenshot of the screen area of the game's resolution.
        /// </summary>
        private void b_screenshot_Click(object sender, EventArgs e)
        {
            Process[] pArray = Process.GetProcessesByName("fifa08");
            if (pArray.Length == 0)
            {
                MessageBox.Show("Fifa08 is not running!", "Error!");
                return;
            }

            FifaSpeicherstellen FifaSP = new FifaSpeicherstellen((FifaSpeicherstellen.FifaVersion)combo_version.SelectedIndex);
            ProcessMemoryReader myReader = new ProcessMemoryReader();
            myReader.ReadProcess = pArray[0];
            myReader.OpenProcess();
            int readBytes;
            int x = BitConverter.ToInt32(myReader.ReadProcessMemory((IntPtr)FifaSP.SP_AuflösungX, 4, out readBytes), 0);
            int y = BitConverter.ToInt32(myReader.ReadProcessMemory((IntPtr)FifaSP.SP_AuflösungY, 4, out readBytes), 0);
            myReader.CloseHandle();

            Bitmap pic = new Bitmap(x, y);
            Graphics g = Graphics.FromImage(pic);
            g.CopyFromScreen(0, 0, 0, 0, new Size(x, y));
            g.Dispose();
            myPics.Add(pic);
        }

        private void b_showpics_Click(object sender, EventArgs e)
        {
            if (myPics.Count == 0)
            {
                MessageBox.Show("There are no screenshots yet!", "Error!");
                return;
            }
            new ShowTakenPics(myPics).Show();
        }
    }
}
