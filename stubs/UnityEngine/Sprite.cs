// Stand-in for the Unity engine: an image asset; the host makes blank ones named for what they show.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
