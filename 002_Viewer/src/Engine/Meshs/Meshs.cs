/*
 * Holds one mesh file with its materials and textures, loads it onto the Direct3D device and draws
 * it subset by subset. The constructor only stores the file name. Reset does the loading and must
 * run before Render, which reads the material and texture arrays that Reset fills. Freigeben
 * releases the device resources and clears the arrays, so the next Reset loads everything again.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Viewer.Engine.Reading;
using System.IO;

namespace Viewer.Engine.Meshs
{
    // Multipler Meshtype -> *.x Datei(en)
    public class Meshs
    {
        /// <summary>
        /// Path relative to the application folder, used both for loading and as the key by which
        /// MeshsContainer finds a mesh by name.
        /// </summary>
        public string DateiName;


        /// <summary>
        /// One entry per subset; index i in this array and in MeshTexturen belongs to subset i of
        /// the mesh.
        /// </summary>
        Material[] MeshMaterialien;

        Texture[] MeshTexturen;

        Mesh mesh = null;


        #region Konstruktoren && Destruktoren
        public Meshs(string NeuesMesh)
        {
            DateiName = NeuesMesh;
        }


        public void Freigeben()
        {
            // The mesh and its textures hold device memory, which Dispose gives back.
            if (mesh != null)
                mesh.Dispose();
            if (MeshTexturen != null)
                foreach (Texture t in MeshTexturen)
                    if (t != null)
                        t.Dispose();
            mesh = null;

            MeshMaterialien = null;
            MeshTexturen = null;
        }

        #endregion


        /// <summary>
        /// A subset whose diffuse alpha is below 1 is drawn with alpha blending switched on for
        /// that draw only; every other subset is drawn opaque.
        /// </summary>
        public void Render()
        {
            for (int i = 0; i < MeshMaterialien.Length; i++)
            {
                // Wenn das Objekt einen Teil-Transparenten Meterial besitzt
                if (MeshMaterialien[i].DiffuseColor.Alpha < 1.0f)
                {
                    Material material2 = MeshMaterialien[i];
                    material2.DiffuseColor = new Microsoft.DirectX.Direct3D.ColorValue(material2.DiffuseColor.Red, material2.DiffuseColor.Green, material2.DiffuseColor.Blue, material2.DiffuseColor.Alpha);

                    StartForm.device.Material = material2;
                    StartForm.device.SetTexture(0, MeshTexturen[i]);

                    StartForm.device.RenderState.DiffuseMaterialSource = ColorSource.Material;
                    StartForm.device.RenderState.AlphaBlendEnable = true;
                    StartForm.device.RenderState.SourceBlend = Blend.SourceAlpha;
                    // Result is source times its alpha plus destination times one minus that alpha,
                    // so what lies behind shows through as much as the part is see-through.
                    StartForm.device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                    mesh.DrawSubset(i);

                    // Blending is switched off again so that later subsets and other objects are
                    // drawn opaque.
                    StartForm.device.RenderState.AlphaBlendEnable = false;
                }
                else
                {
                    StartForm.device.Material = MeshMaterialien[i];
                    StartForm.device.SetTexture(0, MeshTexturen[i]);
                    mesh.DrawSubset(i);
                }
            }
        }

        // Das Object wird neu geladen
        public void Reset()
        {
            // A missing file throws before the current mesh is disposed, so the earlier geometry
            // stays in place.
            if (File.Exists(Variablen.s_AppPath + DateiName) == false)
            {
                throw new Exception("Das Mesh/Die Datei, welches geladen werden soll existiert nicht!");
            }

            ExtendedMaterial[] tempMaterialien = null;
            // The geometry loaded before is released before it is replaced.
            if (mesh != null)
                mesh.Dispose();
            // MeshFlags.Managed puts the mesh in the managed pool, where Direct3D keeps a
            // system-memory copy of it.
            mesh = Microsoft.DirectX.Direct3D.Mesh.FromFile(Variablen.s_AppPath + DateiName, MeshFlags.Managed, StartForm.device, out tempMaterialien);
            mesh.ComputeNormals();

            // Materials and textures are read only on the first load or after Freigeben; a later
            // Reset keeps them and replaces only the geometry.
            if(MeshTexturen == null)
            {
                MeshTexturen = new Texture[tempMaterialien.Length];
                MeshMaterialien = new Material[tempMaterialien.Length];

                for (int i = 0; i < tempMaterialien.Length; i++)
                {
                    MeshMaterialien[i] = tempMaterialien[i].Material3D;
                    // Ambient takes the diffuse colour, so ambient light tints each subset in its
                    // own colour.
                    MeshMaterialien[i].Ambient = MeshMaterialien[i].Diffuse;

                    // A subset without a texture name keeps a null slot, and Render then binds no
                    // texture for it.
                    if (tempMaterialien[i].TextureFilename != null && tempMaterialien[i].TextureFilename != "")
                    {
                        string texturname = tempMaterialien[i].TextureFilename;
                        texturname = Variablen.s_AppPath + texturname;

                        MeshTexturen[i] = TextureLoader.FromFile(StartForm.device, texturname);
                    }
                }
            }         
        }

    }
}
