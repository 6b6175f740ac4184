// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Input as the host sets it: buttons pressed for one frame, held keys and the mouse position.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Return = 13, Escape = 27 }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => EngineHost.heldKeys.Contains(key);
        public static Vector3 mousePosition => EngineHost.MousePosition;
    }
}
