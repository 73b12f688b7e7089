// Stand-in for the Unity engine: rotations, of which the game uses only the identity.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity => default;
    }
}
