using Microsoft.DirectX;

namespace Viewer.Engine.Meshs
{
    /// <summary>
    /// One placed mesh: its position, turn and scale, and the world transform they give.
    /// </summary>
    public class Objekte
    {
        public float xRot = 0, yRot = 0, zRot = 0;
        public float xScaling = 1, yScaling = 1, zScaling = 1;
        public Vector3 Position;

        Meshs myMesh;
        Matrix myWorld = Matrix.Identity;

        public Objekte(Vector3 position, Meshs mesh)
        {
            Position = position;
            myMesh = mesh;
        }

        public string MeshName
        {
            get { return myMesh.DateiName; }
        }

        /// <summary>
        /// Scales, turns and places the object, then applies the scene transform.
        /// </summary>
        public void Update(Matrix Szene)
        {
            myWorld = Matrix.Scaling(xScaling, yScaling, zScaling) * Matrix.RotationX(xRot) * Matrix.RotationY(yRot) * Matrix.RotationZ(zRot)
                    * Matrix.Translation(Position.X, Position.Y, Position.Z) * Szene;
        }

        public Matrix GetObjektPosi()
        {
            return myWorld;
        }

        public void Render()
        {
            myMesh.Render();
        }

        public void Reset()
        {
            myMesh.Reset();
        }
    }
}
