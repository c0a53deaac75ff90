// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene destroys the old
// scene's objects (not the DontDestroyOnLoad ones), makes the new scene active and raises
// sceneLoaded, where the host fills the scene. AsyncOperation is Unity's progress handle. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly SceneManager.SceneRecord record;

        internal Scene(SceneManager.SceneRecord record) { this.record = record; }

        public string name { get { return record?.name; } }
        public int buildIndex { get { return record?.buildIndex ?? -1; } }
        public bool isLoaded { get { return record != null && record.loaded; } }
        public bool IsValid() { return record != null; }

        public GameObject[] GetRootGameObjects()
        {
            SceneManager.SceneRecord r = record;
            return GameObject.SceneObjects.Where(g => g.sceneRecord == r && g.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.record == b.record; }
        public static bool operator !=(Scene a, Scene b) { return a.record != b.record; }
        public override bool Equals(object obj) { return obj is Scene s && s.record == record; }
        public override int GetHashCode() { return record?.GetHashCode() ?? 0; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        internal sealed class SceneRecord
        {
            public string name;
            public int buildIndex;
            public bool loaded = true;
        }

        private static SceneRecord active = new SceneRecord { name = "", buildIndex = -1 };
        private static readonly SceneRecord dontDestroy = new SceneRecord { name = "DontDestroyOnLoad", buildIndex = -1 };
        private static readonly List<string> loadedNames = new List<string>();
        private static (string name, AsyncOperation op)? pending;

        internal static SceneRecord ActiveSceneRecord { get { return active; } }
        internal static SceneRecord DontDestroyScene { get { return dontDestroy; } }

        /// <summary>Raised when a scene has loaded; the host builds the scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Raised when a scene is unloaded.</summary>
        public static event Action<Scene> sceneUnloaded;

        /// <summary>
        /// Always 1 here, even after a load asked for Additive mode; Unity counts the scenes that
        /// are loaded.
        /// </summary>
        public static int sceneCount { get { return 1; } }

        public static Scene GetActiveScene() { return new Scene(active); }

        /// <summary>Loads at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The mode is ignored, so an Additive load still unloads the active scene when it runs,
        /// unlike Unity, which keeps the loaded scenes for an additive load.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending = (sceneName, new AsyncOperation());
        }

        /// <summary>
        /// The index is loaded as a scene named by its digits, not as the scene at that build index
        /// as in Unity.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            pending = (sceneName, op);
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            if (active.name != sceneName) return false;
            Unload(active);
            return true;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            UnloadScene(sceneName);
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex.ToString()); }

        public static Scene GetSceneByName(string name) { return active.name == name ? new Scene(active) : default(Scene); }

        internal static void ProcessPendingLoad()
        {
            if (pending == null) return;
            var (name, op) = pending.Value;
            if (!op.allowSceneActivation)
            {
                op.progress = 0.9f;
                return;
            }
            pending = null;
            Unload(active);
            // buildIndex here is the load order, so a second load of the same name gets a new
            // number; in Unity it is the scene's index in the build settings.
            active = new SceneRecord { name = name, buildIndex = loadedNames.Count };
            loadedNames.Add(name);
            Time.LevelLoaded();
            EngineLoop.Guard(() => sceneLoaded?.Invoke(new Scene(active), LoadSceneMode.Single));
            op.Complete();
        }

        private static void Unload(SceneRecord record)
        {
            record.loaded = false;
            foreach (GameObject go in GameObject.SceneObjects.ToArray())
            {
                if (go.sceneRecord == record && go.transform.parent == null) go.DestroyTree();
            }
            EngineLoop.Guard(() => sceneUnloaded?.Invoke(new Scene(record)));
        }

        internal static void Reset()
        {
            active = new SceneRecord { name = "", buildIndex = -1 };
            pending = null;
            loadedNames.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Progress of a scene load or other background work.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public int priority;

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            EngineLoop.Guard(() => completed?.Invoke(this));
        }
    }
}
