// Stand-in for an ircu IRC server: a small server on 127.0.0.1 that answers the commands the bot
// and its IRC library send as ircu does, and relays for real between its clients.
// Usage: mono IrcServer.exe [port]   (6667 by default)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IrcServer
{
    class Client
    {
        public string Nick, User, Realname;
        public bool Registered;
        public TcpClient Socket;
        public StreamWriter Writer;
        public string Prefix { get { return Nick + "!" + User + "@127.0.0.1"; } }
    }

    class Channel
    {
        public string Key = "";
        public List<Client> Members = new List<Client>();
        public HashSet<Client> Ops = new HashSet<Client>();
    }

    static class Program
    {
        const string ServerName = "stub.irc";
        static readonly object Lock = new object();
        static readonly List<Client> Clients = new List<Client>();
        /// <summary>
        /// Keys are compared case-sensitively, so #Fifa and #fifa are two channels here, while IRC
        /// servers match channel names without regard to case.
        /// </summary>
        static readonly Dictionary<string, Channel> Channels = new Dictionary<string, Channel>();
        // Bytes pass through unchanged, whatever code page the clients use.
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 6667;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("IRC server " + ServerName + " listening on 127.0.0.1:" + port);
            // No PING is ever sent to clients and idle clients are never dropped, unlike ircu,
            // which pings its clients and closes links that do not answer.
            while (true)
            {
                Client c = new Client { Socket = listener.AcceptTcpClient() };
                c.Writer = new StreamWriter(c.Socket.GetStream(), Latin1) { NewLine = "\r\n", AutoFlush = true };
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        static void Serve(Client c)
        {
            lock (Lock) Clients.Add(c);
            Send(c, ":" + ServerName + " NOTICE AUTH :*** Looking up your hostname");
            try
            {
                StreamReader reader = new StreamReader(c.Socket.GetStream(), Latin1);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (Lock)
                        if (!Handle(c, line.TrimEnd('\r')))
                            break;
                }
            }
            catch (IOException) { }
            lock (Lock) Quit(c, "Connection closed");
        }

        static void Send(Client c, string line)
        {
            try { c.Writer.WriteLine(line); } catch (Exception) { }
        }

        static void Reply(Client c, string numeric, string text)
        {
            Send(c, ":" + ServerName + " " + numeric + " " + (c.Nick ?? "*") + " " + text);
        }

        static Client FindNick(string nick)
        {
            return Clients.FirstOrDefault(x => x.Nick != null && string.Equals(x.Nick, nick, StringComparison.OrdinalIgnoreCase));
        }

        static void ToChannel(Channel ch, string line, Client except)
        {
            foreach (Client m in ch.Members)
                if (m != except)
                    Send(m, line);
        }

        /// <summary>
        /// Handles one line; false when the client quits.
        /// </summary>
        static bool Handle(Client c, string line)
        {
            string trailing = null;
            int colon = line.IndexOf(" :");
            if (colon >= 0)
            {
                trailing = line.Substring(colon + 2);
                line = line.Substring(0, colon);
            }
            List<string> p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (p.Count == 0)
                return true;
            if (trailing != null)
                p.Add(trailing);
            string cmd = p[0].ToUpperInvariant();

            if (!c.Registered && cmd != "NICK" && cmd != "USER" && cmd != "PASS" && cmd != "PONG" && cmd != "QUIT")
            {
                Reply(c, "451", cmd + " :Register first.");
                return true;
            }
            switch (cmd)
            {
                case "PASS":
                case "PONG":
                    break;
                case "NICK":
                    if (p.Count < 2) { Reply(c, "431", ":No nickname given"); break; }
                    Client other = FindNick(p[1]);
                    if (other != null && other != c)
                    {
                        Send(c, ":" + ServerName + " 433 * " + p[1] + " :Nickname is already in use");
                        break;
                    }
                    if (c.Registered)
                    {
                        string change = ":" + c.Prefix + " NICK :" + p[1];
                        HashSet<Client> seen = new HashSet<Client> { c };
                        Send(c, change);
                        foreach (Channel ch in Channels.Values.Where(x => x.Members.Contains(c)))
                            foreach (Client m in ch.Members)
                                if (seen.Add(m))
                                    Send(m, change);
                    }
                    // The new nick is not checked for length or allowed characters, where a real
                    // server answers 432 to an erroneous nickname.
                    c.Nick = p[1];
                    TryRegister(c);
                    break;
                case "USER":
                    if (p.Count < 5) { Reply(c, "461", "USER :Not enough parameters"); break; }
                    c.User = p[1];
                    c.Realname = p[4];
                    TryRegister(c);
                    break;
                case "PING":
                    Send(c, ":" + ServerName + " PONG " + ServerName + " :" + (p.Count > 1 ? p[1] : ServerName));
                    break;
                case "JOIN":
                    // Only the first name and the first key are used: a comma list such as #a,#b
                    // becomes a single channel name, where a real server joins each channel in the
                    // list.
                    Join(c, p.Count > 1 ? p[1] : "", p.Count > 2 ? p[2] : "");
                    break;
                case "PART":
                    Channel part = InChannel(c, p.Count > 1 ? p[1] : "");
                    if (part == null) break;
                    ToChannel(part, ":" + c.Prefix + " PART " + p[1], null);
                    Leave(part, p[1], c);
                    break;
                case "PRIVMSG":
                case "NOTICE":
                    if (p.Count < 3) { Reply(c, "412", ":No text to send"); break; }
                    if (p[1].StartsWith("#"))
                    {
                        Channel target;
                        if (!Channels.TryGetValue(p[1], out target) || !target.Members.Contains(c))
                            Reply(c, "404", p[1] + " :Cannot send to channel");
                        else
                            ToChannel(target, ":" + c.Prefix + " " + cmd + " " + p[1] + " :" + p[2], c);
                    }
                    else
                    {
                        Client to = FindNick(p[1]);
                        if (to == null) Reply(c, "401", p[1] + " :No such nick");
                        else Send(to, ":" + c.Prefix + " " + cmd + " " + to.Nick + " :" + p[2]);
                    }
                    break;
                case "KICK":
                    Channel kick = OpChannel(c, p.Count > 1 ? p[1] : "");
                    if (kick == null) break;
                    Client victim = p.Count > 2 ? kick.Members.FirstOrDefault(m => string.Equals(m.Nick, p[2], StringComparison.OrdinalIgnoreCase)) : null;
                    if (victim == null) { Reply(c, "441", (p.Count > 2 ? p[2] : "*") + " " + p[1] + " :They aren't on that channel"); break; }
                    ToChannel(kick, ":" + c.Prefix + " KICK " + p[1] + " " + victim.Nick + " :" + (p.Count > 3 && p[3] != "" ? p[3] : c.Nick), null);
                    Leave(kick, p[1], victim);
                    break;
                case "MODE":
                    // Only +o and -o for one nick are handled, and any other mode change is
                    // refused, where a real server also takes modes such as +k, +l and +b; a
                    // channel's key is only ever set by the JOIN that creates it.
                    if (p.Count < 2 || !p[1].StartsWith("#")) break;
                    if (p.Count < 4) { Reply(c, "324", p[1] + " +" + (Channels.ContainsKey(p[1]) && Channels[p[1]].Key != "" ? "k" : "")); break; }
                    Channel mode = OpChannel(c, p[1]);
                    if (mode == null) break;
                    Client who = mode.Members.FirstOrDefault(m => string.Equals(m.Nick, p[3], StringComparison.OrdinalIgnoreCase));
                    if (who == null) { Reply(c, "441", p[3] + " " + p[1] + " :They aren't on that channel"); break; }
                    if (p[2] == "+o") mode.Ops.Add(who);
                    else if (p[2] == "-o") mode.Ops.Remove(who);
                    else { Reply(c, "472", p[2] + " :is unknown mode char to me"); break; }
                    ToChannel(mode, ":" + c.Prefix + " MODE " + p[1] + " " + p[2] + " " + who.Nick, null);
                    break;
                case "WHOIS":
                    Client w = p.Count > 1 ? FindNick(p[1]) : null;
                    if (w == null)
                        Reply(c, "401", (p.Count > 1 ? p[1] : "*") + " :No such nick");
                    else
                    {
                        Reply(c, "311", w.Nick + " " + w.User + " 127.0.0.1 * :" + w.Realname);
                        string chans = string.Join(" ", Channels.Where(x => x.Value.Members.Contains(w)).Select(x => (x.Value.Ops.Contains(w) ? "@" : "") + x.Key));
                        if (chans != "") Reply(c, "319", w.Nick + " :" + chans);
                    }
                    Reply(c, "318", (p.Count > 1 ? p[1] : "*") + " :End of /WHOIS list.");
                    break;
                case "QUIT":
                    // The quitting client gets no ERROR line before its socket is closed, unlike a
                    // real server.
                    Quit(c, p.Count > 1 ? p[1] : "Quit");
                    return false;
                // Commands such as TOPIC, LIST or WHO get 421 here, though real servers support
                // them.
                default:
                    Reply(c, "421", cmd + " :Unknown command");
                    break;
            }
            return true;
        }

        static void TryRegister(Client c)
        {
            if (c.Registered || c.Nick == null || c.User == null)
                return;
            c.Registered = true;
            // Registration sends only 001 and 376, while a real server also sends 002 to 005 and
            // the MOTD lines before 376.
            Reply(c, "001", ":Welcome to the Internet Relay Network " + c.Nick);
            Reply(c, "376", ":End of /MOTD command.");
            Send(c, ":" + c.Nick + " MODE " + c.Nick + " +i");
        }

        static void Join(Client c, string name, string key)
        {
            if (!name.StartsWith("#")) { Reply(c, "403", name + " :No such channel"); return; }
            Channel ch;
            if (!Channels.TryGetValue(name, out ch))
            {
                ch = new Channel { Key = key };
                ch.Ops.Add(c);
                Channels[name] = ch;
            }
            else if (ch.Members.Contains(c))
                return;
            else if (ch.Key != "" && ch.Key != key)
            {
                Reply(c, "475", name + " :Cannot join channel (+k)");
                return;
            }
            ch.Members.Add(c);
            ToChannel(ch, ":" + c.Prefix + " JOIN " + name, null);
            Reply(c, "353", "= " + name + " :" + string.Join(" ", ch.Members.Select(m => (ch.Ops.Contains(m) ? "@" : "") + m.Nick)));
            Reply(c, "366", name + " :End of /NAMES list.");
        }

        static Channel InChannel(Client c, string name)
        {
            Channel ch;
            if (Channels.TryGetValue(name, out ch) && ch.Members.Contains(c))
                return ch;
            Reply(c, "442", name + " :You're not on that channel");
            return null;
        }

        static Channel OpChannel(Client c, string name)
        {
            Channel ch = InChannel(c, name);
            if (ch != null && !ch.Ops.Contains(c))
            {
                Reply(c, "482", name + " :You're not channel operator");
                return null;
            }
            return ch;
        }

        static void Leave(Channel ch, string name, Client c)
        {
            ch.Members.Remove(c);
            ch.Ops.Remove(c);
            if (ch.Members.Count == 0)
                Channels.Remove(name);
        }

        static void Quit(Client c, string message)
        {
            if (!Clients.Remove(c))
                return;
            HashSet<Client> told = new HashSet<Client> { c };
            foreach (KeyValuePair<string, Channel> ch in Channels.ToList())
            {
                if (!ch.Value.Members.Contains(c)) continue;
                foreach (Client m in ch.Value.Members)
                    if (c.Registered && told.Add(m))
                        Send(m, ":" + c.Prefix + " QUIT :" + message);
                Leave(ch.Value, ch.Key, c);
            }
            try { c.Socket.Close(); } catch (Exception) { }
        }
    }
}
