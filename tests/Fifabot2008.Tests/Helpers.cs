using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fifabot2008.Tests
{
    static class TestEnv
    {
        public static readonly string Root = FindRoot();
        public static readonly int IrcPort = Convert.ToInt32(Environment.GetEnvironmentVariable("IRC_PORT") ?? "6667");

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Fifabot2008.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>
        /// A fresh working folder holding a copy of the shipped Data folder; the bot's AppPath.
        /// </summary>
        public static string NewAppPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fifabot-" + Guid.NewGuid().ToString("N"));
            string data = Path.Combine(Root, "001_Fifabot2008", "Data");
            foreach (string f in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(dir, "Data", f.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Program.AppPath = dir;
            return dir;
        }

        /// <summary>
        /// Waits for cond while pumping this thread's window messages.
        /// </summary>
        public static bool WaitUntil(Func<bool> cond, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    /// <summary>
    /// Closes every message box the program opens, on any thread, for the whole run; an instance
    /// sees the texts of the boxes opened since it was made.
    /// </summary>
    class Dialogs : IDisposable
    {
        static readonly List<string> All = new List<string>();
        static Thread closer;
        readonly int first;

        public Dialogs()
        {
            lock (All)
            {
                first = All.Count;
                if (closer != null) return;
                closer = new Thread(() =>
                {
                    while (true)
                    {
                        Thread.Sleep(100);
                        Form[] open;
                        try { open = Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { continue; }
                        foreach (Form f in open.Where(x => x.GetType().Name == "MessageBoxForm" && x.Visible && x.Tag == null))
                        {
                            FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            lock (All) All.Add(f.Text + ": " + msg.GetValue(f));
                            f.Tag = "closing";
                            f.BeginInvoke(new MethodInvoker(f.Close));
                        }
                    }
                }) { IsBackground = true };
                closer.Start();
            }
        }

        public bool Saw(string part)
        {
            return TestEnv.WaitUntil(() => { lock (All) return All.Skip(first).Any(t => t.Contains(part)); });
        }

        public void Dispose() { }
    }

    /// <summary>
    /// A second IRC client that follows the channel, as a person in the channel would.
    /// </summary>
    class IrcWatcher : IDisposable
    {
        public readonly List<string> Lines = new List<string>();
        readonly TcpClient tcp;
        readonly StreamWriter writer;
        int seen;

        public IrcWatcher(string nick)
        {
            tcp = new TcpClient("127.0.0.1", TestEnv.IrcPort);
            writer = new StreamWriter(tcp.GetStream(), Encoding.UTF8) { NewLine = "\r\n", AutoFlush = true };
            StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            new Thread(() =>
            {
                try
                {
                    string l;
                    while ((l = reader.ReadLine()) != null)
                        lock (Lines) Lines.Add(l);
                }
                catch (IOException) { }
            }) { IsBackground = true }.Start();
            Send("NICK " + nick);
            Send("USER watcher 0 0 :Watcher");
            Expect(" 001 ");
        }

        public void Send(string line) { writer.WriteLine(line); }

        /// <summary>
        /// Waits for the next line, after the last one expected, that contains every part.
        /// </summary>
        public string Expect(params string[] parts)
        {
            string found = null;
            TestEnv.WaitUntil(() =>
            {
                lock (Lines)
                    for (int i = seen; i < Lines.Count; i++)
                        if (parts.All(p => Lines[i].Contains(p))) { found = Lines[i]; seen = i + 1; return true; }
                return false;
            });
            Assert.True(found != null, "not seen on IRC: " + string.Join(" ... ", parts) + "\nlast lines:\n" + string.Join("\n", Tail()));
            return found;
        }

        /// <summary>
        /// Lines since the last expected one that contain part.
        /// </summary>
        public IEnumerable<string> Since(string part)
        {
            lock (Lines) return Lines.Skip(seen).Where(l => l.Contains(part)).ToList();
        }

        IEnumerable<string> Tail() { lock (Lines) return Lines.Skip(Math.Max(0, Lines.Count - 15)).ToList(); }

        public void Dispose() { tcp.Close(); }
    }

    /// <summary>
    /// The fifa08 stand-in; Set writes into its memory.
    /// </summary>
    class Game : IDisposable
    {
        readonly Process p;

        public Game()
        {
            p = Process.Start(new ProcessStartInfo(Path.Combine(TestEnv.Root, "stubs", "fifa08", "fifa08"))
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            Assert.Equal("ready", p.StandardOutput.ReadLine());
        }

        public void Set(int address, object value)
        {
            string type = value is float ? "f" : value is string ? "s" : "i";
            p.StandardInput.WriteLine(address + " " + type + " " + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            p.StandardInput.Flush();
            Assert.Equal("ok", p.StandardOutput.ReadLine());
        }

        /// <summary>
        /// How many handles on the game's memory this test process holds open.
        /// </summary>
        public int OpenHandles()
        {
            ProcessStartInfo find = new ProcessStartInfo("find", "/proc/" + Process.GetCurrentProcess().Id + "/fd -lname /proc/" + p.Id + "/mem")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process f = Process.Start(find))
                return f.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public void Dispose()
        {
            if (!p.HasExited) { p.StandardInput.Close(); p.WaitForExit(5000); }
        }
    }
}

namespace Fifabot2008.Tests
{
    using IrcClass;
    using Fifabot2008.Engine.Reading;

    [CollectionDefinition("Bot")]
    public class BotCollection : ICollectionFixture<BotCollection>, IDisposable
    {
        /// <summary>
        /// Closes the bot's IRC connection after the last test, so its threads end.
        /// </summary>
        public void Dispose()
        {
            FifabotStart.b_StopBot = true;
            if (IrcKlasse.IrcCon != null) IrcKlasse.IrcCon.Close();
        }
    }

    /// <summary>
    /// The bot started from its main window against the IRC stand-in and the game stand-in, with a
    /// second client already in the channel.
    /// </summary>
    class BotSession : IDisposable
    {
        public readonly string Dir;
        public readonly Dialogs Dialogs = new Dialogs();
        public readonly IrcWatcher Watcher;
        public readonly Game Game = new Game();
        public readonly FifabotStart Form;
        public readonly FifaSpeicherstellen SP;
        public readonly string Channel;

        public BotSession(string channel, string[] settings, string edition = "DVD", string password = "", string watcherNick = null, string host = "Host")
        {
            Channel = channel;
            Dir = TestEnv.NewAppPath();
            File.WriteAllLines(Path.Combine(Dir, "Data", "Settings.dsf"), settings);
            Watcher = new IrcWatcher(watcherNick ?? "watch" + new Random().Next(1000, 9999));
            Watcher.Send("JOIN " + channel + " " + password);
            Watcher.Expect("JOIN " + channel);
            SP = new FifaSpeicherstellen((FifaSpeicherstellen.FifaVersion)Enum.Parse(typeof(FifaSpeicherstellen.FifaVersion), edition));
            Zeit.b_startsay = false;

            // Made after AppPath is set, so its Template field points at the copied template.
            Form = new FifabotStart();
            Form.Show();
            string[,] fields = { { "tb_server", "127.0.0.1" }, { "tb_port", TestEnv.IrcPort.ToString() }, { "tb_botname", "Fifabot08" },
                                 { "tb_realname", "Fifabot Test" }, { "tb_channel", channel }, { "tb_channelpw", password },
                                 { "tb_host", host }, { "tb_client", "Client" }, { "tb_matchtype", "Friendly" } };
            for (int i = 0; i < fields.GetLength(0); i++)
                TestEnv.Find<TextBox>(Form, fields[i, 0]).Text = fields[i, 1];
            TestEnv.Find<ComboBox>(Form, "combo_version").SelectedItem = edition;
        }

        public string Start()
        {
            Click("b_start");
            return Watcher.Expect("JOIN " + Channel);
        }

        public void Click(string name) { TestEnv.Find<Button>(Form, name).PerformClick(); }

        /// <summary>
        /// The match log as written so far; the bot keeps it open while it runs.
        /// </summary>
        public string Log()
        {
            string[] files = Directory.Exists(Path.Combine(Dir, "Logs")) ? Directory.GetFiles(Path.Combine(Dir, "Logs")) : new string[0];
            if (files.Length == 0) return "";
            using (StreamReader r = new StreamReader(new FileStream(files.Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return r.ReadToEnd();
        }

        /// <summary>
        /// Mono disables every window while a message box is open, so this waits for them to close.
        /// </summary>
        public bool PanelEnabled { get { return TestEnv.WaitUntil(() => TestEnv.Find<Panel>(Form, "panel_settings").Enabled, 2000); } }

        /// <summary>
        /// Sets the game clock and status, as the running match would.
        /// </summary>
        public void Clock(int seconds, int status)
        {
            Game.Set(SP.SP_Zeit, seconds);
            Game.Set(SP.SP_Status, status);
        }

        public void Dispose()
        {
            if (!Form.IsDisposed && !PanelEnabled)
                Click("b_stop");
            // The reader thread ends after leaving the channel and saying so.
            Dialogs.Saw("Bot has been stopped");
            Game.Dispose();
            Watcher.Dispose();
            Form.Dispose();
            Dialogs.Dispose();
        }
    }
}
