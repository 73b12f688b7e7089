// Stand-in for the Unity engine: the touch and keys the host passes on; the mouse follows the first touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static Touch? touch;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }
}
