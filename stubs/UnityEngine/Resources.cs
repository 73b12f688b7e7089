// Stand-in for the Unity engine: assets from the game's Resources folder, which the build copies beside the game.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The text asset at path (without its .txt), or null when there is none.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }
}
