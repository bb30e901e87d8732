// Stand-in for Managed DirectX 1.1 DirectInput, DirectSound and AudioVideoPlayback: the keyboard
// follows the key events of its window; sounds play nothing but report Playing for the length of
// their wave file after Play.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
    public static class SystemGuid
    {
        public static readonly Guid Keyboard = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000");
    }

    [Flags] public enum CooperativeLevelFlags { Exclusive = 1, NonExclusive = 2, Foreground = 4, Background = 8 }

    public enum Key { LeftArrow = 203, RightArrow = 205 }

    public class KeyboardState
    {
        readonly HashSet<Key> down;

        internal KeyboardState(HashSet<Key> down) { this.down = down; }

        public bool this[Key key] { get { return down.Contains(key); } }
    }

    public class Device
    {
        readonly HashSet<Key> down = new HashSet<Key>();
        static readonly Dictionary<Keys, Key> map = new Dictionary<Keys, Key>
        {
            { Keys.Left, Key.LeftArrow }, { Keys.Right, Key.RightArrow }
        };

        /// <summary>
        /// The GUID is ignored here; the device only tracks Left and Right from the key events of
        /// the control given to SetCooperativeLevel, unlike DirectInput, which opens the device the
        /// GUID names.
        /// </summary>
        public Device(Guid deviceGuid) { }

        public void SetCooperativeLevel(Control control, CooperativeLevelFlags flags)
        {
            control.KeyDown += (s, e) => { Key k; if (map.TryGetValue(e.KeyCode, out k)) lock (down) down.Add(k); };
            control.KeyUp += (s, e) => { Key k; if (map.TryGetValue(e.KeyCode, out k)) lock (down) down.Remove(k); };
        }

        /// <summary>
        /// Empty here, so key state is collected from SetCooperativeLevel on, while DirectInput
        /// needs Acquire before it gives any state.
        /// </summary>
        public void Acquire() { }

        public KeyboardState GetCurrentKeyboardState()
        {
            lock (down) return new KeyboardState(new HashSet<Key>(down));
        }
    }
}

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel { Normal = 1, Priority = 2, WritePrimary = 4 }
    [Flags] public enum BufferDescriptionFlags { ControlFrequency = 0x20, ControlPan = 0x40, ControlVolume = 0x80 }
    [Flags] public enum BufferPlayFlags { Default = 0 }

    public class Device
    {
        /// <summary>
        /// How often a buffer of this device was started.
        /// </summary>
        public int Plays;

        public void SetCooperativeLevel(System.Windows.Forms.Control owner, CooperativeLevel level) { }
    }

    public class BufferDescription
    {
        public BufferDescriptionFlags Flags;
    }

    public struct BufferStatus
    {
        public bool Playing;
    }

    /// <summary>
    /// Plays nothing: it is Playing for the wave file's length after Play, from its position on.
    /// </summary>
    public class SecondaryBuffer : IDisposable
    {
        internal readonly TimeSpan Length;
        readonly Stopwatch clock = new Stopwatch();
        TimeSpan start;
        readonly Device device;

        public SecondaryBuffer(string fileName, BufferDescription desc, Device parent)
        {
            Length = WaveLength(fileName);
            device = parent;
        }

        /// <summary>
        /// The play time of a PCM wave file: its data chunk's size over its bytes per second.
        /// </summary>
        internal static TimeSpan WaveLength(string fileName)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
            {
                if (new string(r.ReadChars(4)) != "RIFF") throw new InvalidDataException("Not a wave file: " + fileName);
                r.ReadInt32();
                r.ReadChars(4);
                int bytesPerSecond = 0;
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    int size = r.ReadInt32();
                    if (id == "data") return TimeSpan.FromSeconds((double)size / bytesPerSecond);
                    long next = r.BaseStream.Position + size;
                    if (id == "fmt ") { r.ReadBytes(8); bytesPerSecond = r.ReadInt32(); }
                    r.BaseStream.Position = next;
                }
                throw new InvalidDataException("No data in wave file: " + fileName);
            }
        }

        public BufferStatus Status
        {
            get { return new BufferStatus { Playing = clock.IsRunning && start + clock.Elapsed < Length }; }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            clock.Restart();
            device.Plays++;
        }

        public void Stop()
        {
            if (clock.IsRunning) start += clock.Elapsed;
            clock.Reset();
        }

        /// <summary>
        /// newPosition is ignored and the buffer goes back to its start, while DirectSound moves
        /// the play cursor to that byte offset.
        /// </summary>
        public void SetCurrentPosition(int newPosition)
        {
            start = TimeSpan.Zero;
        }

        public void Dispose() { Stop(); }
    }
}

namespace Microsoft.DirectX.AudioVideoPlayback
{
    /// <summary>
    /// Plays nothing: it is Playing for the wave file's length after Play; Pause keeps the position.
    /// </summary>
    public class Audio : IDisposable
    {
        readonly TimeSpan length;
        readonly Stopwatch clock = new Stopwatch();

        public Audio(string fileName)
        {
            // Only PCM wave files can be measured here, while the library's Audio also opens other
            // formats such as MP3.
            length = DirectSound.SecondaryBuffer.WaveLength(fileName);
        }

        public bool Playing { get { return clock.IsRunning && clock.Elapsed < length; } }

        public void Play()
        {
            if (clock.Elapsed >= length) clock.Reset();
            clock.Start();
        }

        public void Pause() { clock.Stop(); }

        public void Stop() { clock.Reset(); }

        public void Dispose() { Stop(); }
    }
}
