// Stand-in for the Unity engine: one finger on the screen.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }
}
