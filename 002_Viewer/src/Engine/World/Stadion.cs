/*
 * Builds and draws the stadium scene: a textured field made of two triangles, two goals and four
 * floodlights placed from a shared mesh container, and a looping crowd sound. The constructor
 * registers the mesh files and the sound first, then builds the field and its texture, and places
 * the objects last, because StadObjekte fetches meshes by the index they were added at. Each frame
 * Render draws the field, then the goals, the dynamic meshes and the floodlights, all turned by
 * the same Z rotation taken from keyboard input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Viewer.Engine.Meshs;
using Viewer.Engine.Sound;
using Viewer.Engine.Reading;
using Viewer.Engine.Dynamics;
using Viewer.Engine.Input;

namespace Viewer.Engine.World
{
    public class Stadion
    {
        Material material;

        Texture tex_Spielfeld;

        CustomVertex.PositionNormalTextured[] g_Spielfeld = null;

        DynamicMeshs dynamics = new DynamicMeshs();

        /// <summary>
        /// Set to a translation by zero in the constructor, which is the identity; each object's
        /// per-frame update starts from it.
        /// </summary>
        Matrix myMatrix = new Matrix();

        MeshsContainer myMeshs = new MeshsContainer();
        List<Objekte> myObjekte = new List<Objekte>();

        SoundsContainer mySounds = new SoundsContainer();


        #region Konstruktoren

        // Standardkonstruktor
        public Stadion()
        {
            InitializeGraphics();
            InitializeSounds();

            GrafikSpielfeld();
            TexturSpielfeld();
            StadObjekte();

            myMatrix = Matrix.Translation(0, 0, 0);
        }
        #endregion


        /// <summary>
        /// Each 60 * 48 is 2880 and each 40 * 48 is 1920, so the six vertices form two triangles
        /// that cover x from -2880 to 2880 and y from -1920 to 1920 at z 0. The texture spans the
        /// field once: u runs from 0 at x 2880 to 1 at x -2880, and v from 0 at y 1920 to 1 at y
        /// -1920.
        /// </summary>
        private void GrafikSpielfeld()
        {
            g_Spielfeld = new CustomVertex.PositionNormalTextured[6];

            g_Spielfeld[0].Position = new Vector3(60 * 48, 40 * 48, 0);
            g_Spielfeld[0].Normal = new Vector3(0.1f, 0, 1);
            g_Spielfeld[0].Tu = 0;
            g_Spielfeld[0].Tv = 0;

            g_Spielfeld[1].Position = new Vector3(-60 * 48, -40 * 48, 0);
            g_Spielfeld[1].Normal = new Vector3(0.1f, 0, 1);
            g_Spielfeld[1].Tu = 1;
            g_Spielfeld[1].Tv = 1;

            g_Spielfeld[2].Position = new Vector3(60 * 48, -40 * 48, 0);
            g_Spielfeld[2].Normal = new Vector3(0.1f, 0, 1);
            g_Spielfeld[2].Tu = 0;
            g_Spielfeld[2].Tv = 1;

            g_Spielfeld[3].Position = new Vector3(-60 * 48, -40 * 48, 0);
            g_Spielfeld[3].Normal = new Vector3(-0.1f, 0, 1);
            g_Spielfeld[3].Tu = 1;
            g_Spielfeld[3].Tv = 1;

            g_Spielfeld[4].Position = new Vector3(60 * 48, 40 * 48, 0);
            g_Spielfeld[4].Normal = new Vector3(-0.1f, 0, 1);
            g_Spielfeld[4].Tu = 0;
            g_Spielfeld[4].Tv = 0;

            g_Spielfeld[5].Position = new Vector3(-60 * 48, 40 * 48, 0);
            g_Spielfeld[5].Normal = new Vector3(-0.1f, 0, 1);
            g_Spielfeld[5].Tu = 1;
            g_Spielfeld[5].Tv = 0;
        }

        // Grafiken werden initialisiert
        private void InitializeGraphics()
        {
            // The order fixes the indices that StadObjekte uses: 0 is Flutlicht.x, 1 is Tor.x, 2
            // is Bande.x and 3 is Player.x.
            myMeshs.MeshHinzufügen("Data/Models/Flutlicht.x");
            myMeshs.MeshHinzufügen("Data/Models/Tor.x");
            myMeshs.MeshHinzufügen("Data/Models/Bande.x");
            myMeshs.MeshHinzufügen("Data/Models/Player.x");
        }

        // Sounds initialisieren
        private void InitializeSounds()
        {
            mySounds.AddSound("Data/Sound/Fangesang.wav");
        }

        // Welt rendern
        public void Render()
        {


            // The field uses the keyboard rotation alone, and the same rotation is passed to every
            // object below, so the whole scene turns together.
            SetupWorld(Matrix.Translation(0, 0, 0) * Matrix.RotationZ(Viewer.Engine.Input.Tastatur.ZRotate));

            StartForm.device.VertexFormat = CustomVertex.PositionNormalTextured.Format;
            StartForm.device.SetTexture(0, tex_Spielfeld);
            // Two triangles are drawn from the six vertices, sent from the array on each call
            // rather than from a vertex buffer.
            StartForm.device.DrawUserPrimitives(PrimitiveType.TriangleList, 2, g_Spielfeld);

            for (int i = 0; i < myObjekte.Count; i++)
            {
                // Objects are picked by mesh file name, so goals are drawn here and floodlights in
                // the second loop; objects with any other mesh are not drawn.
                if (myObjekte[i].MeshName == "Data/Models/Tor.x")
                {
                    myObjekte[i].Update(myMatrix * Matrix.RotationZ(Viewer.Engine.Input.Tastatur.ZRotate));
                    // Update receives the scene matrix before GetObjektPosi supplies this object's
                    // world transform.
                    SetupWorld(myObjekte[i].GetObjektPosi());
                    myObjekte[i].Render();
                }
            }

            dynamics.Render();

            for (int i = 0; i < myObjekte.Count; i++)
            {
                if (myObjekte[i].MeshName == "Data/Models/Flutlicht.x")
                {
                    myObjekte[i].Update(myMatrix * Matrix.RotationZ(Viewer.Engine.Input.Tastatur.ZRotate));
                    SetupWorld(myObjekte[i].GetObjektPosi());
                    myObjekte[i].Render();
                }
            }

            // Sound 0 is the chant. While sound is on, starting it again whenever it has stopped
            // makes it loop.
            if (StartForm.b_mySound && mySounds.MySounds[0].IsPlaying == false)
            {
                mySounds.Play(0);
            }
        }

        // Das Object wird neu geladen
        public void Reset()
        {
            // Rebuilds the field vertices and texture, then resets each placed object.
            GrafikSpielfeld();
            TexturSpielfeld();
            for (int i = 0; i < myObjekte.Count; i++)
            {
                myObjekte[i].Reset();
            }
        }

        // Transformation von Mesh /Sample
        private void SetupWorld(Matrix CurrentTransformation)
        {
            StartForm.device.Transform.World = CurrentTransformation;
        }

        // Das "Stadion" wird erstellt
        private void StadObjekte()
        {
            // Index 1 is Tor.x, so two goals are placed at x -2880 and 2880, the two ends of the
            // field, at half size. 1.581 radians is close to a quarter turn, and the two goals get
            // opposite Z turns.
            myObjekte.Add(new Objekte(new Vector3(-2880f, 0, 0), myMeshs.MeshAbrufen(1)));
            myObjekte[0].xRot = 1.581f;
            myObjekte[0].zRot = 1.581f;

            myObjekte[0].zScaling = myObjekte[0].yScaling = myObjekte[0].xScaling = 0.5f;

            myObjekte.Add(new Objekte(new Vector3(2880f, 0, 0), myMeshs.MeshAbrufen(1)));
            myObjekte[1].xRot = 1.581f;
            myObjekte[1].zRot = -1.581f;

            myObjekte[1].zScaling = myObjekte[1].yScaling = myObjekte[1].xScaling = 0.5f;

            // Index 0 is Flutlicht.x, so four floodlights are placed just outside the field
            // corners at x ±3150 and y ±2220, at three-quarter size. Their Z turns are ±0.5 and
            // ±1.5 times 1.581, roughly 45 and 135 degrees.
            myObjekte.Add(new Objekte(new Vector3(3150f, -2220, 0), myMeshs.MeshAbrufen(0)));
            myObjekte[2].xRot = 1.581f;
            myObjekte[2].zRot = -2.3715f;

            myObjekte[2].zScaling = myObjekte[2].yScaling = myObjekte[2].xScaling = 0.75f;

            myObjekte.Add(new Objekte(new Vector3(-3150f, -2220, 0), myMeshs.MeshAbrufen(0)));
            myObjekte[3].xRot = 1.581f;
            myObjekte[3].zRot = 2.3715f;

            myObjekte[3].zScaling = myObjekte[3].yScaling = myObjekte[3].xScaling = 0.75f;

            myObjekte.Add(new Objekte(new Vector3(-3150f, 2220, 0), myMeshs.MeshAbrufen(0)));
            myObjekte[4].xRot = 1.581f;
            myObjekte[4].zRot = 0.7905f;

            myObjekte[4].zScaling = myObjekte[4].yScaling = myObjekte[4].xScaling = 0.75f;

            myObjekte.Add(new Objekte(new Vector3(3150f, 2220, 0), myMeshs.MeshAbrufen(0)));
            myObjekte[5].xRot = 1.581f;
            myObjekte[5].zRot = -0.7905f;

            myObjekte[5].zScaling = myObjekte[5].yScaling = myObjekte[5].xScaling = 0.75f;

            for (int i = 0; i < myObjekte.Count; i++)
            {
                myObjekte[i].Reset();
            }
        }

        // Spielfeldgraphikkarte wird geladen
        private void TexturSpielfeld()
        {
            // White diffuse and light grey specular with sharpness 15. The material is set on the
            // device at once and stays there until another material replaces it, as the mesh
            // renders do.
            material = new Microsoft.DirectX.Direct3D.Material();
            material.Diffuse = System.Drawing.Color.White;
            material.Specular = System.Drawing.Color.LightGray;
            material.SpecularSharpness = 15.0f;

            StartForm.device.Material = material;

            // A texture loaded by an earlier call is released before it is replaced.
            if (tex_Spielfeld != null)
                tex_Spielfeld.Dispose();
            tex_Spielfeld = TextureLoader.FromFile(StartForm.device, Variablen.s_AppPath + "Data/Textures/Rasen.png");
        }
    }
}
