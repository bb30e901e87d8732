// Stand-in for Managed DirectX 1.1 Direct3D: a plain stand-in that renders nothing. The Device
// keeps its state and records each draw with the world transform it was drawn with; with
// MDX_TRACE=1 every frame whose draws changed is printed. Meshes and textures are read from
// their files, which must exist; a disposed mesh or texture cannot be drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
    public enum DepthFormat { D16 = 80 }
    public enum FillMode { Point = 1, WireFrame = 2, Solid = 3 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum PrimitiveType { PointList = 1, LineList = 2, TriangleList = 4 }
    [Flags] public enum VertexFormats { None = 0, Position = 2, Normal = 16, Texture1 = 256 }
    public enum ColorSource { Material = 0, Color1 = 1 }
    public enum Blend { SourceAlpha = 5, InverseSourceAlpha = 6, DestinationColor = 9 }
    [Flags] public enum MeshFlags { Managed = 0x220 }

    public class PresentParameters
    {
        public bool Windowed, EnableAutoDepthStencil;
        public SwapEffect SwapEffect;
        public DepthFormat AutoDepthStencilFormat;
    }

    public struct ColorValue
    {
        public float Red, Green, Blue, Alpha;

        public ColorValue(float red, float green, float blue, float alpha) { Red = red; Green = green; Blue = blue; Alpha = alpha; }
    }

    public struct Material
    {
        public ColorValue DiffuseColor, AmbientColor, SpecularColor;
        public float SpecularSharpness;

        public Color Diffuse { get { return ToColor(DiffuseColor); } set { DiffuseColor = FromColor(value); } }
        public Color Ambient { get { return ToColor(AmbientColor); } set { AmbientColor = FromColor(value); } }
        public Color Specular { get { return ToColor(SpecularColor); } set { SpecularColor = FromColor(value); } }

        static ColorValue FromColor(Color c) { return new ColorValue(c.R / 255f, c.G / 255f, c.B / 255f, c.A / 255f); }

        static Color ToColor(ColorValue c)
        {
            return Color.FromArgb((int)(c.Alpha * 255), (int)(c.Red * 255), (int)(c.Green * 255), (int)(c.Blue * 255));
        }
    }

    public struct ExtendedMaterial
    {
        public Material Material3D;
        public string TextureFilename;
    }

    public class CustomVertex
    {
        public struct PositionNormalTextured
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Normal | VertexFormats.Texture1;
            public Vector3 Position, Normal;
            public float Tu, Tv;
        }
    }

    public class RenderStates
    {
        public bool Lighting = true, AlphaBlendEnable;
        public FillMode FillMode = FillMode.Solid;
        public ColorSource DiffuseMaterialSource;
        public Blend SourceBlend, DestinationBlend;
    }

    public class Transforms
    {
        public Matrix World = Matrix.Identity, View = Matrix.Identity, Projection = Matrix.Identity;
    }

    public class Texture : IDisposable
    {
        public readonly string FileName;
        public bool Disposed;

        public Texture(string fileName) { FileName = fileName; }

        public void Dispose() { Disposed = true; }
    }

    public static class TextureLoader
    {
        public static Texture FromFile(Device device, string srcFile)
        {
            if (!File.Exists(srcFile))
                throw new FileNotFoundException("Texture file not found", srcFile);
            return new Texture(srcFile);
        }
    }

    /// <summary>
    /// One draw call as the device saw it.
    /// </summary>
    public class DrawCall
    {
        public string What;
        public Matrix World;
        public Texture Texture;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "draw {0} at ({1:0.#}, {2:0.#}, {3:0.#}){4}", What, World.M41, World.M42, World.M43,
                                 Texture == null ? "" : " texture " + Path.GetFileName(Texture.FileName));
        }
    }

    public class Device : IDisposable
    {
        public RenderStates RenderState = new RenderStates();
        public Transforms Transform = new Transforms();
        public Material Material;
        public VertexFormats VertexFormat;
        public readonly Control RenderWindow;
        /// <summary>
        /// The draws of the last presented frame.
        /// </summary>
        public List<DrawCall> LastFrame = new List<DrawCall>();
        public int Frames;

        List<DrawCall> current = new List<DrawCall>();
        Texture[] textures = new Texture[8];
        string lastTrace = "";
        static readonly bool trace = Environment.GetEnvironmentVariable("MDX_TRACE") == "1";

        /// <summary>
        /// Only Disposing is ever raised here; the real device also raises these events when it is
        /// lost, reset or its window is resized.
        /// </summary>
        public event EventHandler DeviceLost, DeviceReset, Disposing;
        public event CancelEventHandler DeviceResizing;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            // All arguments but the window are ignored and no device is created, so this never
            // fails for want of hardware, unlike Managed DirectX.
            RenderWindow = renderWindow;
        }

        public void SetTexture(int stage, Texture texture)
        {
            if (texture != null && texture.Disposed)
                throw new ObjectDisposedException(texture.FileName);
            textures[stage] = texture;
        }

        /// <summary>
        /// Does nothing here, where the real device fills the render target and the depth buffer.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { }

        public void BeginScene() { current = new List<DrawCall>(); }

        public void EndScene() { }

        public void Present()
        {
            LastFrame = current;
            Frames++;
            if (!trace) return;
            string text = string.Join(Environment.NewLine, current);
            if (text != lastTrace)
                Console.WriteLine("frame " + Frames + Environment.NewLine + text);
            lastTrace = text;
        }

        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
            Record(primitiveType + " x" + primitiveCount);
        }

        internal void Record(string what)
        {
            current.Add(new DrawCall { What = what, World = Transform.World, Texture = textures[0] });
        }

        public void Dispose()
        {
            if (Disposing != null) Disposing(this, EventArgs.Empty);
        }
    }

    public class Mesh : IDisposable
    {
        readonly Device device;
        readonly string name;
        bool disposed;

        Mesh(Device device, string fileName) { this.device = device; name = Path.GetFileName(fileName); }

        /// <summary>
        /// Loads a text .x file and gives its material list (colour, power, texture file name).
        /// </summary>
        public static Mesh FromFile(string filename, MeshFlags options, Device device, out ExtendedMaterial[] materials)
        {
            string text = File.ReadAllText(filename);
            // Only text .x files load here; D3DX also reads binary and compressed .x files, which
            // this stub rejects. The options argument is ignored.
            if (!text.StartsWith("xof "))
                throw new InvalidDataException("Not a .x file: " + filename);
            List<ExtendedMaterial> list = new List<ExtendedMaterial>();
            foreach (Match m in Regex.Matches(text, @"\bMaterial\b\s*\w*\s*\{([^{}]*)(?:TextureFilename\s*\{\s*""([^""]*)""\s*;\s*\})?"))
            {
                // The emissive colour that follows the specular one is parsed but not kept,
                // whereas D3DX fills the material's emissive colour.
                float[] v = Array.ConvertAll(m.Groups[1].Value.Split(new[] { ';', ',', ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries),
                                             s => float.Parse(s, CultureInfo.InvariantCulture));
                ExtendedMaterial e = new ExtendedMaterial { TextureFilename = m.Groups[2].Success ? m.Groups[2].Value : null };
                e.Material3D.DiffuseColor = new ColorValue(v[0], v[1], v[2], v[3]);
                e.Material3D.SpecularSharpness = v[4];
                e.Material3D.SpecularColor = new ColorValue(v[5], v[6], v[7], 1);
                list.Add(e);
            }
            materials = list.ToArray();
            return new Mesh(device, filename);
        }

        /// <summary>
        /// Does nothing here; the real method recomputes the mesh's vertex normals.
        /// </summary>
        public void ComputeNormals() { }

        public void DrawSubset(int attributeID)
        {
            if (disposed)
                throw new ObjectDisposedException(name);
            device.Record("mesh " + name + " subset " + attributeID);
        }

        public void Dispose() { disposed = true; }
    }
}
