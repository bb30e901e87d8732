/*
 * Main window: it reads or writes a small settings file, creates the Direct3D, DirectInput and
 * DirectSound devices, builds the Framework and runs the render loop. The devices and the sound
 * switch live in static fields, which the engine classes read through StartForm. All the work
 * happens in the constructor, which returns early when Direct3D fails and otherwise loops in Run
 * until the window closes. Closing ends the process through Environment.Exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.IO;


using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.DirectSound;

using Viewer.Engine;
using Viewer.Engine.Input;

namespace Viewer
{
    public class StartForm : Form
    {
        #region Felder / Eigenschaften

        /// <summary>
        /// Static so that engine code reaches the single device; RestoreDeviceObjects replaces it
        /// with a new one.
        /// </summary>
        public static Microsoft.DirectX.Direct3D.Device device = null;         // DirectX Device
        public static Microsoft.DirectX.DirectInput.Device keyb = null;           // Tastatur Device

        Viewer.Engine.Framework myFramework = null;

        private int i_WindowHeight = 600;
        private int i_WindowWidth = 800;

        /// <summary>
        /// Read by the stadium each frame; false stops the crowd sound from being restarted.
        /// </summary>
        public static bool b_mySound = true;

        public static Microsoft.DirectX.DirectSound.Device SoundDevice;

        private IContainer components = null;

        string s_AppPath;

        #endregion

        public StartForm()
        {
            // Removes the 10 characters of Viewer.exe from the executable's full path, so a path
            // ending in bin\Viewer.exe becomes the folder path ending in bin\.
            s_AppPath = Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("Viewer.exe"), 10);

            if (File.Exists(s_AppPath + "VSettings.dst") == true)
            {
                try
                {
                    // The using block closes the file also when a line cannot be read.
                    using (StreamReader settings = new StreamReader(s_AppPath + "VSettings.dst"))
                    {
                        // The file holds width first, then height, then the sound line.
                        // Convert.ToInt16 throws on text that is not a number or is above 32767,
                        // and the catch shows a message while any value read before the failing
                        // line stays set.
                        i_WindowWidth = Convert.ToInt16(settings.ReadLine());
                        i_WindowHeight = Convert.ToInt16(settings.ReadLine());
                        string sound = settings.ReadLine();
                        // Only the exact text true turns sound on; anything else, including a
                        // missing line, turns it off.
                        if (sound == "true")
                            b_mySound = true;
                        else
                            b_mySound = false;

                        settings.Close();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("There was a problem while getting the settings from file!\nReason: " + e.Message, "Error!");
                }
            }
            else
            {
                // The defaults written here match the field defaults of 800 by 600 with sound on.
                // In a folder the user cannot write to, the Viewer starts with them unsaved.
                try
                {
                    StreamWriter settings = new StreamWriter(s_AppPath + "VSettings.dst");
                    settings.WriteLine("800");
                    settings.WriteLine("600");
                    settings.WriteLine("true");

                    settings.Flush();
                    settings.Close();
                }
                catch (Exception e)
                {
                    MessageBox.Show("There was a problem while saving the settings to file!\nReason: " + e.Message, "Error!");
                }
            }

            InitializeComponent();

            // With Opaque and AllPaintingInWmPaint, Windows does not erase the background before
            // painting, so it draws nothing over the Direct3D image.
            SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);

            // Without a device nothing else is created and the window is never shown.
            if (! InitializeGraphics())
            {
                MessageBox.Show("Error while initializing Direct3D!");
                return;
            }

            try 
            {
                InitializeInput();
                InitializeSound();
                
                // Width and Height are the outer size of the form including its border, not the
                // client size set in InitializeComponent.
                myFramework = new Framework(Width,Height);

                Show();

                // Run does not return while the window exists.
                Run();

            }
            catch (Exception e) 
            {
                MessageBox.Show("There was an error while loading resources!\nReason:" + e.Message + "\n" + e.StackTrace, "Error!" );
            }
        }

        #region Dispose-Methoden

        protected virtual void DeleteDeviceObjects(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        protected virtual void EnvironmentResizing(object sender, CancelEventArgs e)
        {
        }

        private void InitializeComponent()
        {

            SuspendLayout();

            ClientSize = new Size(i_WindowWidth, i_WindowHeight);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "StartForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Viewer 1.1";

            ResumeLayout(false);

            

        }

        #region Methoden

        // Initialisiere /Reinitialisiere die Grafik
        public bool InitializeGraphics()
        {
            try
            {
                PresentParameters presentations = new PresentParameters();
                presentations.Windowed = true;
                presentations.SwapEffect = SwapEffect.Discard;
                presentations.AutoDepthStencilFormat = DepthFormat.D16;
                presentations.EnableAutoDepthStencil = true;

                // Uses adapter 0 with a hardware device, software vertex processing, a window and
                // a 16-bit depth buffer; Discard lets the driver drop the back buffer contents
                // after Present.
                device = new Microsoft.DirectX.Direct3D.Device(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware, this, CreateFlags.SoftwareVertexProcessing, new PresentParameters[] { presentations });

                device.RenderState.Lighting = false;
                device.RenderState.FillMode = FillMode.Solid;

                // On a device reset, RestoreDeviceObjects calls this method again, which creates a
                // new device and registers these handlers on it.
                device.DeviceLost += new EventHandler(InvalidateDeviceObjects);
                device.DeviceReset += new EventHandler(RestoreDeviceObjects);
                device.Disposing += new EventHandler(DeleteDeviceObjects);
                device.DeviceResizing += new CancelEventHandler(EnvironmentResizing);

                return true;
            }
            catch (DirectXException)
            {
                return false;
            }
        }

        // Taste initialisieren
        private void InitializeInput()
        {
            keyb = new Microsoft.DirectX.DirectInput.Device(SystemGuid.Keyboard);
            // NonExclusive and Background let the keyboard be read while the window lacks focus,
            // without taking keys away from other programs.
            keyb.SetCooperativeLevel(this, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
        }

        private void InitializeSound()
        {
            SoundDevice = new Microsoft.DirectX.DirectSound.Device();
            SoundDevice.SetCooperativeLevel(this, CooperativeLevel.Normal);
        }

        protected virtual void InvalidateDeviceObjects(object sender, EventArgs e)
        {
        }

        #endregion

        #region  Überschriebene-Methoden

        /// <summary>
        /// Ends the whole process at once, which also ends the loop in Run and the constructor that
        /// called it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Environment.Exit(Environment.ExitCode);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Render();
        }

        #endregion

        #region Rendering

        protected virtual void Render()
        {
            if (device != null)
            {
                // Clears the colour to black and the depth to 1.0, the far value, so each frame
                // starts empty.
                device.Clear(ClearFlags.ZBuffer | ClearFlags.Target, Color.Black, 1.0f, 0);

                device.BeginScene();

                myFramework.Render();

                device.EndScene();
                device.Present();
            }
        }

        protected virtual void RestoreDeviceObjects(object sender, EventArgs e)
        {
            if (!InitializeGraphics())
            {
                MessageBox.Show("Error while initializing Direct3D!");
                return;
            }
        }

        // Mainloop
        public void Run()
        {
            while (Created)
            {
                Render();
                // DoEvents handles pending window messages between frames, so painting, input and
                // closing still work inside this loop.
                Application.DoEvents();
            }
        }
        #endregion

    }
}
