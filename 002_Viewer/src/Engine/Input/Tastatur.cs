using Microsoft.DirectX.DirectInput;

namespace Viewer.Engine.Input
{
    public class Tastatur
    {
        /// <summary>
        /// Angle about Z, in radians, that the whole scene is turned by.
        /// </summary>
        public static float ZRotate = 0.0f;

        /// <summary>
        /// The left and right arrow keys turn the scene a little each frame while held.
        /// </summary>
        public static void Read()
        {
            StartForm.keyb.Acquire();
            KeyboardState state = StartForm.keyb.GetCurrentKeyboardState();

            if (state[Key.LeftArrow])
                ZRotate -= 0.02f;
            if (state[Key.RightArrow])
                ZRotate += 0.02f;
        }
    }
}
