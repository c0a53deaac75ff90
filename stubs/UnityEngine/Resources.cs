// Stand-in for the Unity engine (UnityEngine): Resources. Load reads the game's asset files
// (<path>.json in the Resources folder beside the build); a path with no file gives null, as in
// Unity. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Not Unity's: the folder of the asset files.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Folder, path + ".json");
            if (!File.Exists(file)) return null;
            return AssetLoader.Load(path, file, type);
        }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
