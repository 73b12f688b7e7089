// Stand-in for the Unity engine: the base of what draws an object.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
    }
}
