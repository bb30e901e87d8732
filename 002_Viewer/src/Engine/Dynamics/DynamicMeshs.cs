using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.DirectX;
using Viewer.Engine.Input;
using Viewer.Engine.Meshs;
using Viewer.Engine.Reading;

namespace Viewer.Engine.Dynamics
{
    /// <summary>
    /// Replays a demo file recorded by Fifabot2008: a header "interval,Host,Client,homeTeam,
    /// homeFormation,awayTeam,awayFormation", then one line per interval with clock, score, ball
    /// x/y/z, 11 home x, 11 home y, 11 away x and 11 away y. Game units are the Stadion's units
    /// (the goal lines lie at x = ±2880 in both).
    /// </summary>
    public class DynamicMeshs
    {
        MeshsContainer myMeshs = new MeshsContainer();
        Objekte[] myPlayers = new Objekte[22];
        Objekte myBall;

        string[] myLines = new string[0];
        int i_Interval = 300;
        Stopwatch myClock = new Stopwatch();

        public DynamicMeshs()
        {
            myMeshs.MeshHinzufügen("Data/Models/Player.x");
            myMeshs.MeshHinzufügen("Data/Models/Ball.x");
            myMeshs.ResetMeshs();

            for (int i = 0; i < 22; i++)
                myPlayers[i] = new Objekte(new Vector3(), myMeshs.MeshAbrufen(0));
            myBall = new Objekte(new Vector3(), myMeshs.MeshAbrufen(1));

            if (Variablen.s_DemoFile != "" && File.Exists(Variablen.s_DemoFile))
            {
                myLines = File.ReadAllLines(Variablen.s_DemoFile);
                i_Interval = Convert.ToInt32(myLines[0].Split(',')[0]);
            }
        }

        /// <summary>
        /// The demo line shown now: one line further every interval, the last one at the end.
        /// </summary>
        public int AktuelleZeile
        {
            get { return Math.Min(1 + (int)(myClock.ElapsedMilliseconds / i_Interval), myLines.Length - 1); }
        }

        public void Render()
        {
            if (myLines.Length < 2)
                return;
            myClock.Start();

            string[] werte = myLines[AktuelleZeile].Split(',');
            float[] v = new float[50];
            for (int i = 0; i < 50; i++)
                v[i] = float.Parse(werte[i], CultureInfo.InvariantCulture);

            Matrix szene = Matrix.RotationZ(Tastatur.ZRotate);

            myBall.Position = new Vector3(v[3], v[4], v[5]);
            myBall.Update(szene);
            StartForm.device.Transform.World = myBall.GetObjektPosi();
            myBall.Render();

            // Home players are 0..10 (x from field 6, y from 17), away players 11..21 (x from 28,
            // y from 39).
            for (int i = 0; i < 22; i++)
            {
                int x = i < 11 ? 6 + i : 28 + i - 11;
                myPlayers[i].Position = new Vector3(v[x], v[x + 11], 0);
                myPlayers[i].Update(szene);
                StartForm.device.Transform.World = myPlayers[i].GetObjektPosi();
                myPlayers[i].Render();
            }
        }
    }
}
