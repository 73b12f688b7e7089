// Stand-in for the Unity engine: scene loading over the scenes the host registers, quitting, addresses and the language.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Host.scenes[loadedLevel].name;

        /// <summary>From the process's culture; a language the game does not map is Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.sceneToLoad = index;

        public static void LoadLevel(string name) => LoadLevel(Host.scenes.FindIndex(s => s.name == name));

        public static void Quit() => Host.quitRequested = true;

        public static void OpenURL(string url) => Host.openedUrl = url;
    }
}
