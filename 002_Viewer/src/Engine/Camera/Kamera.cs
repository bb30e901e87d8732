/*
 * Sets up the Direct3D camera: a 45-degree perspective projection built from the window size and
 * the near and far distances, and a view matrix that looks from a position toward a target.
 * Position, target and up vector are static, so every Kamera instance shares them, while the
 * distances and the window size belong to each instance. The setters only store values. The device
 * transforms change only in the constructors, Reset, SetFenster and Update, so after
 * CameraPosition, LookAt or ChangeDistanz a call to Update is needed before the next frame shows
 * the change.
 */
using System;

using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;

namespace Viewer.Engine.Camera
{
    public class Kamera
    {
        #region Felder / Eigenschaften

        /// <summary>
        /// Static and shared by all instances, so a Kamera built with the first constructor looks
        /// from whatever position earlier code left here.
        /// </summary>
        public static Vector3 CamPosition = new Vector3();
        public static Vector3 CamTarget = new Vector3();
        public static Vector3 CamUpVector = new Vector3(0, 1, 1000);

        private float f_MaxDistance = 1000.0f;
        private float f_MinDistance = 0.1f;

        private int i_FensterBreite = 800;
        private int i_FensterHöhe = 600;

        #endregion

        #region Konstruktoren

        public Kamera(float MinDistanz, float MaxDistanz)
        {
            f_MinDistance = MinDistanz;
            f_MaxDistance = MaxDistanz;

            // The aspect ratio is width over height in float, so the defaults 800 and 600 give
            // 1.333; the near and far clipping planes are the given distances.
            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);

            StartForm.device.Transform.View = Matrix.LookAtLH(CamPosition, CamTarget, CamUpVector);
        }

        public Kamera(Vector3 KameraPosition, float MinDistanz, float MaxDistanz)
        {
            CamPosition = KameraPosition;
            f_MinDistance = MinDistanz;
            f_MaxDistance = MaxDistanz;

            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);

            StartForm.device.Transform.View = Matrix.LookAtLH(CamPosition, CamTarget, CamUpVector);
        }

        public Kamera(Vector3 KameraPosition, Vector3 KameraZiel, float MinDistanz, float MaxDistanz)
        {
            CamPosition = KameraPosition;
            CamTarget = KameraZiel;
            f_MinDistance = MinDistanz;
            f_MaxDistance = MaxDistanz;

            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);

            StartForm.device.Transform.View = Matrix.LookAtLH(CamPosition, CamTarget, CamUpVector);
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Stores the position only; Update rebuilds the view matrix from it.
        /// </summary>
        public void CameraPosition(float X, float Y, float Z)
        {
            CamPosition = new Vector3(X, Y, Z);
        }

        // Kameraentfernungen ändern
        public void ChangeDistanz(float MinDistanz, float MaxDistanz)
        {
            f_MinDistance = MinDistanz;
            f_MaxDistance = MaxDistanz;
        }

        /// <summary>
        /// Stores the target only; the view changes at the next Update.
        /// </summary>
        public void LookAt(float X, float Y, float Z)
        {
            CamTarget = new Vector3(X, Y, Z);
        }

        /// <summary>
        /// Puts position and target back to the origin and the up vector and distances back to
        /// their field defaults, then applies both matrices at once.
        /// </summary>
        public void Reset()
        {
            CamPosition = new Vector3();
            CamTarget = new Vector3();
            CamUpVector = new Vector3(0, 1, 1000);

            f_MinDistance = 0.1f;
            f_MaxDistance = 1000f;

            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);

            StartForm.device.Transform.View = Matrix.LookAtLH(CamPosition, CamTarget, CamUpVector);
        }

        /// <summary>
        /// Only the projection is rebuilt, because the aspect ratio depends on the window size and
        /// the view does not.
        /// </summary>
        public void SetFenster(int Breite, int Höhe)
        {
            FensterBreite = Breite;
            FensterHöhe = Höhe;
            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);
        }

        /// <summary>
        /// Rebuilds projection and view from the current fields; call it after any setter whose
        /// change should reach the device.
        /// </summary>
        public void Update()
        {
            StartForm.device.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, (float)FensterBreite / FensterHöhe, f_MinDistance, f_MaxDistance);

            StartForm.device.Transform.View = Matrix.LookAtLH(CamPosition, CamTarget, CamUpVector);
        }

        #endregion


        #region Änderbare-Kameraeigenschaften

        // Setze Eigenschaften

        public int FensterBreite
        {
            set { i_FensterBreite = value; }
            get { return i_FensterBreite; }
        }

        public int FensterHöhe
        {
            set { i_FensterHöhe = value; }
            get { return i_FensterHöhe; }
        }

        /// <summary>
        /// These setters take effect at the next Update or SetFenster, and Reset overwrites them
        /// with 0.1 and 1000.
        /// </summary>
        public float MaxDistance
        {
            set { f_MaxDistance = value; }
            get { return f_MaxDistance; }
        }

        public float MinDistance
        {
            set { f_MinDistance = value; }
            get { return f_MinDistance; }
        }

        #endregion
    }
}
