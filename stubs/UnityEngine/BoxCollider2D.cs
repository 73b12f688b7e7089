// Stand-in for the Unity engine: a box collider centred on its object, size in local units.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }
}
