// Stand-in for the Unity engine: the base of the 2D colliders.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
