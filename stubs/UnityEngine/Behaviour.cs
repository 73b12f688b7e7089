// Stand-in for the Unity engine: a component that can be enabled; the engine sends it Unity's messages.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }
}
