// Stand-in for the Unity engine: the keys the game reads (Escape is also the Android back button).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
}
