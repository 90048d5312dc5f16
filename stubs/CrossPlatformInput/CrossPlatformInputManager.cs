// Stands in for the controller input module shipped with the VR head SDK (AlroliaSample.CrossPlatformInput).
using UnityEngine;

namespace AlroliaSample.CrossPlatformInput
{
    /// <summary>
    /// Virtual axes and buttons by name ("OK", "MENU", "UP", "Horizontal", ...). Without a touch
    /// pad or an on-screen stick they are read straight from the engine's Input, which the
    /// Player's "button" command drives.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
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
