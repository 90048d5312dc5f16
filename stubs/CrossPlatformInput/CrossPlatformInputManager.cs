// Stands in for the controller input module shipped with the VR head SDK (AlroliaSample.CrossPlatformInput).
using UnityEngine;

namespace AlroliaSample.CrossPlatformInput
{
    /// <summary>
    /// Virtual axes and buttons by name ("OK", "MENU", "UP", "Horizontal", ...). Without a touch
    /// pad or an on-screen stick they are read straight from the engine's Input, which the
    /// Player's "button" command drives. The controller's stick is its direction buttons: while
    /// RIGHT or LEFT is down, "Horizontal" is 1 or -1; while UP or DOWN is down, "Vertical" is 1
    /// or -1.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            float value = Input.GetAxis(name);
            if (value == 0f && name == "Horizontal")
            {
                value = Stick("RIGHT", "LEFT");
            }
            else if (value == 0f && name == "Vertical")
            {
                value = Stick("UP", "DOWN");
            }
            return value;
        }

        private static float Stick(string plus, string minus)
        {
            return (Input.GetButtonDown(plus) ? 1f : 0f) - (Input.GetButtonDown(minus) ? 1f : 0f);
        }

        /// <summary>
        /// True only in the frame the button went down.
        /// </summary>
        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        /// <summary>
        /// True only in the frame the button came up.
        /// </summary>
        public static bool GetButtonUp(string name)
        {
            return Input.GetButtonUp(name);
        }
    }
}
