// Stand-in for the Unity engine: game time, advanced by the host's fixed frame step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
    }
}
