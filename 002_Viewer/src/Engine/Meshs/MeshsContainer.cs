using System;
using System.Collections.Generic;
using System.Linq;

namespace Viewer.Engine.Meshs
{
    public class MeshsContainer
    {
        public List<Meshs> MeshListe = new List<Meshs>();

        // Löscht alle Meshs im Container
        public void AlleMeshesLöschen()
        {
            if (MeshListe.Count >= 0)
            {
                MeshListe.Clear();
            }
        }

        // Mesh/Sample im Container abrufen
        public Meshs MeshAbrufen(int Index)
        {
            if (Index >= 0 && Index < MeshListe.Count)
            {
                return MeshListe[Index];
            }
            else
            {
                // An index out of range returns the first mesh. On an empty list this also throws.
                return MeshListe[0];
            }
        }

        // Mesh/Sample im Container abrufen
        public Meshs MeshAbrufen(string DateiName)
        {
            if (DateiName.Length == 0 || MeshListe.Count < 0)
            {
                return null;
            }

            for (int i = 0; i < MeshListe.Count; i++)
            {
                if (MeshListe[i].DateiName == DateiName)
                {
                    return MeshListe[i];
                }
            }

            // An unknown name gives null.
            return null;
        }


        // Neues Mesh/Sample hinzufügen
        public void MeshHinzufügen(string DateiName)
        {
            MeshListe.Add(new Meshs(DateiName));
        }

        // Mesh/Sample löschen
        public void MeshLöschen(int Index)
        {
            if (Index >= 0 && Index < MeshListe.Count)
            {
                MeshListe.RemoveAt(Index);
            }
        }

        // Mesh/Sample löschen
        public void MeshLöschen(string DateiName)
        {
            if (DateiName.Length <= 0 || MeshListe.Count < 0)
            {
                return;
            }

            // Backwards, so a removal does not skip the entry that moves into its place.
            for (int i = MeshListe.Count - 1; i >= 0; i--)
            {
                if (MeshListe[i].DateiName == DateiName)
                {
                    MeshListe.RemoveAt(i);
                }
            }
        }

        // Meshs/Samples neu Laden, sehr nützlich wenn z.B. das  "Device" device
        // angepasst und mit der Anwendung umgegangen wird
        public void ResetMeshs()
        {
            if (MeshListe.Count > 0)
            {
                for (int i = 0; i < MeshListe.Count; i++)
                {
                    // Reset throws if a file is missing, and the meshes after it are then not
                    // reloaded.
                    MeshListe[i].Reset();
                }
            }
        }
    }
}
