using Microsoft.DirectX;
using Viewer.Engine.Camera;
using Viewer.Engine.Input;
using Viewer.Engine.World;

namespace Viewer.Engine
{
    /// <summary>
    /// Joins camera, keyboard and stadium; StartForm renders it every frame.
    /// </summary>
    public class Framework
    {
        Kamera myKamera;
        Stadion myStadion;

        public Framework(int Breite, int Höhe)
        {
            // Above the pitch, behind the home half, looking at the centre spot.
            myKamera = new Kamera(new Vector3(0, -4500, 4000), new Vector3(0, 0, 0), 1.0f, 20000.0f);
            myKamera.SetFenster(Breite, Höhe);

            myStadion = new Stadion();
        }

        public void Render()
        {
            Tastatur.Read();
            myKamera.Update();
            myStadion.Render();
        }
    }
}
