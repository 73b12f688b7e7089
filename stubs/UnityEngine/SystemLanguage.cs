// Stand-in for the Unity engine: the device languages the game tells apart.
namespace UnityEngine
{
    public enum SystemLanguage { English, Russian, Ukrainian, Belarusian, Unknown }
}
