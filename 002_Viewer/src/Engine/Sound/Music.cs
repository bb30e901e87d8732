using Microsoft.DirectX.AudioVideoPlayback;
using Viewer.Engine.Reading;

namespace Viewer.Engine.Sound
{
    /// <summary>
    /// One music track, loaded from a file relative to the program's folder.
    /// </summary>
    public class Music
    {
        public string Dateiname;

        Audio myAudio;

        public Music(string Filename)
        {
            Dateiname = Filename;
            myAudio = new Audio(Variablen.s_AppPath + Filename);
        }

        public void Play()
        {
            myAudio.Play();
        }

        public void Pause()
        {
            myAudio.Pause();
        }

        public void Stop()
        {
            myAudio.Stop();
        }
    }
}
