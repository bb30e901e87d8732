/*
 * Keeps an ordered list of Music objects and forwards play, pause and stop requests to one entry,
 * chosen either by its position in the list or by its Dateiname. Index-based calls check bounds
 * and return false instead of throwing. Name-based calls act only on the first matching entry and
 * return false when none matches.
 */
namespace Viewer.Engine.Sound
{
    using System;
    using System.Collections.Generic;

    public class MusicContainer
    {
        /// <summary>
        /// Public, so callers can add, remove or reorder entries directly; the index taken by the
        /// other methods is the position in this list.
        /// </summary>
        public List<Music> MyMusics = new List<Music>();

        /// <summary>
        /// Duplicate file names are accepted, so later name lookups reach only the earliest of
        /// them.
        /// </summary>
        public void AddMusic(string Filename)
        {
            this.MyMusics.Add(new Music(Filename));
        }

        /// <summary>
        /// With two entries, valid indices are 0 and 1; index 2 or -1 returns false and nothing is
        /// paused.
        /// </summary>
        public bool Pause(int index)
        {
            if ((index < 0) || (index >= this.MyMusics.Count))
            {
                return false;
            }
            this.MyMusics[index].Pause();
            return true;
        }

        public bool Pause(string FileName)
        {
            for (int i = 0; i < this.MyMusics.Count; i++)
            {
                if (this.MyMusics[i].Dateiname == FileName)
                {
                    this.MyMusics[i].Pause();
                    return true;
                }
            }
            return false;
        }

        public bool Play(int index)
        {
            if ((index < 0) || (index >= this.MyMusics.Count))
            {
                return false;
            }
            this.MyMusics[index].Play();
            return true;
        }

        public bool Play(string FileName)
        {
            for (int i = 0; i < this.MyMusics.Count; i++)
            {
                if (this.MyMusics[i].Dateiname == FileName)
                {
                    this.MyMusics[i].Play();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only empties the list; no Music method is called on the removed entries.
        /// </summary>
        public void RemoveAllMusic()
        {
            this.MyMusics.Clear();
        }

        /// <summary>
        /// Later entries shift down by one: removing index 1 from three entries makes the old index
        /// 2 the new index 1.
        /// </summary>
        public bool RemoveMusic(int index)
        {
            if ((index < 0) || (index >= this.MyMusics.Count))
            {
                return false;
            }
            this.MyMusics.RemoveAt(index);
            return true;
        }

        public bool Stop(int index)
        {
            if ((index < 0) || (index >= this.MyMusics.Count))
            {
                return false;
            }
            this.MyMusics[index].Stop();
            return true;
        }

        public bool Stop(string FileName)
        {
            for (int i = 0; i < this.MyMusics.Count; i++)
            {
                if (this.MyMusics[i].Dateiname == FileName)
                {
                    this.MyMusics[i].Stop();
                    return true;
                }
            }
            return false;
        }
    }
}
