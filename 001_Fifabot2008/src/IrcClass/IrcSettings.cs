using System;
using System.Collections.Generic;

namespace IrcClass
{
    /// <summary>
    /// Connection settings of one bot. The connection state and the channel list are static, so
    /// every instance shares them.
    /// </summary>
    public class IrcSettings
    {
        public string Server = "";
        public int Port = 6667;
        public string Botname = "";
        public string Realname = "";

        /// <summary>
        /// Set by IrcConnection while its read loop runs.
        /// </summary>
        public static bool isConnected = false;

        /// <summary>
        /// Channels to join on login and channels joined since; Part removes them.
        /// </summary>
        public static List<IrcChannel> myChannels = new List<IrcChannel>();

        /// <summary>
        /// One channel with its password. Two entries are equal when their channel names are equal
        /// (exact and case-sensitive, as Part compares them), whatever their passwords.
        /// </summary>
        public class IrcChannel
        {
            public string Channel = "";
            public string PW = "";

            public override bool Equals(object obj)
            {
                IrcChannel other = obj as IrcChannel;
                return other != null && other.Channel == Channel;
            }

            public override int GetHashCode()
            {
                return Channel == null ? 0 : Channel.GetHashCode();
            }
        }
    }
}
