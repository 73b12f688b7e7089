// Stand-in for the Unity engine: what a 2D ray cast hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }
}
