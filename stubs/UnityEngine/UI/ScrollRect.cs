// Stand-in for the Unity engine: a scroll view; it keeps the velocity it is given.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
    }
}
