using System.Collections.Generic;

namespace Viewer.Engine.Sound
{
    /// <summary>
    /// Holds sounds in insertion order; a sound's index is its position in MySounds.
    /// </summary>
    public class SoundsContainer
    {
        public List<Sounds> MySounds = new List<Sounds>();

        public void AddSound(string FileName)
        {
            MySounds.Add(new Sounds(FileName));
        }

        public bool Play(int index)
        {
            if (index < 0 || index >= MySounds.Count)
                return false;
            MySounds[index].Play();
            return true;
        }
    }
}
