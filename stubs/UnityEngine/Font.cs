// Stand-in for the Unity engine: a font asset.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
