// Stand-in for the Unity engine: the phase of a touch in the current frame.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary }
}
