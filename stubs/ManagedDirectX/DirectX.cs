// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX): the vector and matrix math, done for real,
// with only the members the Viewer calls.
using System;

namespace Microsoft.DirectX
{
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }

        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 Normalize(Vector3 v)
        {
            float l = (float)Math.Sqrt(Dot(v, v));
            return new Vector3(v.X / l, v.Y / l, v.Z / l);
        }

        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }
    }

    /// <summary>
    /// Row-major 4x4 matrix for row vectors, as Direct3D uses it: translation sits in M41..M43.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1; return m; }
        }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix m = Identity; m.M41 = x; m.M42 = y; m.M43 = z; return m;
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            Matrix m = Identity; m.M11 = x; m.M22 = y; m.M33 = z; return m;
        }

        public static Matrix RotationX(float a)
        {
            Matrix m = Identity; float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c; return m;
        }

        public static Matrix RotationY(float a)
        {
            Matrix m = Identity; float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c; return m;
        }

        public static Matrix RotationZ(float a)
        {
            Matrix m = Identity; float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c; return m;
        }

        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znear, float zfar)
        {
            float y = 1 / (float)Math.Tan(fieldOfViewY / 2);
            Matrix m = new Matrix();
            m.M11 = y / aspectRatio; m.M22 = y; m.M33 = zfar / (zfar - znear); m.M34 = 1; m.M43 = -znear * zfar / (zfar - znear);
            return m;
        }

        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 z = Vector3.Normalize(cameraTarget - cameraPosition);
            Vector3 x = Vector3.Normalize(Vector3.Cross(cameraUpVector, z));
            Vector3 y = Vector3.Cross(z, x);
            Matrix m = Identity;
            m.M11 = x.X; m.M12 = y.X; m.M13 = z.X;
            m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y;
            m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z;
            m.M41 = -Vector3.Dot(x, cameraPosition); m.M42 = -Vector3.Dot(y, cameraPosition); m.M43 = -Vector3.Dot(z, cameraPosition);
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            Matrix m = new Matrix();
            m.M11 = r[0]; m.M12 = r[1]; m.M13 = r[2]; m.M14 = r[3]; m.M21 = r[4]; m.M22 = r[5]; m.M23 = r[6]; m.M24 = r[7];
            m.M31 = r[8]; m.M32 = r[9]; m.M33 = r[10]; m.M34 = r[11]; m.M41 = r[12]; m.M42 = r[13]; m.M43 = r[14]; m.M44 = r[15];
            return m;
        }

        float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }
    }
}
