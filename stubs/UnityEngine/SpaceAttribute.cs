// Stand-in for the Unity engine: a gap above a field in the Inspector.
namespace UnityEngine
{
    public class SpaceAttribute : System.Attribute
    {
    }
}
