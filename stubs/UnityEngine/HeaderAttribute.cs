// Stand-in for the Unity engine: a heading above fields in the Inspector.
namespace UnityEngine
{
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
