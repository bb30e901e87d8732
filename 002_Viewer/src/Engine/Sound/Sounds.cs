/*
 * Wraps one wave file in a DirectSound secondary buffer that can be played from its start, stopped
 * and released.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectSound;
using Viewer.Engine.Reading;

namespace Viewer.Engine.Sound
{
    public class Sounds:IDisposable
    {
        SecondaryBuffer MyBuffer;

        public string FileName;   // Der Pfad zur Sound

        private bool isDisposed = false;

        public Sounds(string AudioFileName)
        {
            FileName = AudioFileName;

            BufferDescription desc = new BufferDescription();
            // These flags allow the frequency, pan and volume of the buffer to be changed later.
            desc.Flags = BufferDescriptionFlags.ControlFrequency | BufferDescriptionFlags.ControlPan | BufferDescriptionFlags.ControlVolume;

            // The path is relative to the application folder, and the buffer uses the sound device
            // that StartForm creates.
            MyBuffer = new SecondaryBuffer(Variablen.s_AppPath + AudioFileName, desc, StartForm.SoundDevice);

        }

        #region IDisposable-Methoden

        public virtual void Dispose()
        {
            MyBuffer.Stop();
            MyBuffer.Dispose();
            MyBuffer = null;

            isDisposed = true;
        }

        #endregion

        #region Returningsmethoden

        public bool Disposed
        {
            get { return isDisposed; }
        }

        public bool IsPlaying
        {
            get
            {
                return MyBuffer.Status.Playing;
            }
        }

        #endregion

        #region Play-methoden

        /// <summary>
        /// A sound that is already playing is stopped and rewound, so each call starts it from the
        /// beginning; Default flags play it once without looping.
        /// </summary>
        public void Play()
        {
            if(IsPlaying)
            {
                Stop();
            }

            MyBuffer.Play(0, BufferPlayFlags.Default);
        }

        public void Stop()
        {
            MyBuffer.Stop();
            // Rewinding makes the next Play start at the beginning of the sound.
            MyBuffer.SetCurrentPosition(0);
        }

        #endregion
    }
}
