// Stand-in for the Unity engine: SceneManager (named empty scenes; loading one destroys the previous scene's objects and raises the events).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal sealed class SceneData
    {
        static int nextHandle;

        public readonly int handle = ++nextHandle;
        public readonly List<GameObject> roots = new List<GameObject>();
        public string name;
        public int buildIndex = -1;
        public bool isLoaded = true;

        public SceneData(string name)
        {
            this.name = name;
        }
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name => data?.name;
        public int buildIndex => data == null ? -1 : data.buildIndex;
        public bool isLoaded => data != null && data.isLoaded;
        public bool IsValid() => data != null;
        public int handle => data == null ? 0 : data.handle;
        /// <summary>
        /// This gives the bare scene name, while Unity gives the scene's asset path.
        /// </summary>
        public string path => data == null ? string.Empty : data.name;
        public int rootCount => data == null ? 0 : data.roots.Count;

        public GameObject[] GetRootGameObjects()
        {
            return data == null ? new GameObject[0] : data.roots.FindAll(g => !g.destroyed).ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public bool Equals(Scene other) => data == other.data;
        public override bool Equals(object obj) => obj is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
    }

    public static class SceneManager
    {
        sealed class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation operation;
            public int requestFrame;
        }

        static readonly List<SceneData> loaded = new List<SceneData> { new SceneData(string.Empty) };
        static readonly SceneData dontDestroyOnLoad = new SceneData("DontDestroyOnLoad");
        static readonly List<PendingLoad> pending = new List<PendingLoad>();
        static SceneData active = loaded[0];

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        internal static SceneData ActiveSceneData => active;

        public static int sceneCount => loaded.Count;

        public static Scene GetActiveScene() => new Scene(active);

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = loaded.Find(s => s.handle == scene.handle);
            if (data == null)
            {
                return false;
            }
            SceneData old = active;
            active = data;
            activeSceneChanged?.Invoke(new Scene(old), new Scene(active));
            return true;
        }

        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

        public static Scene GetSceneByName(string name) => new Scene(loaded.Find(s => s.name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // As in Unity, the load happens at the start of the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending.Add(new PendingLoad { name = sceneName, mode = mode, requestFrame = -1 });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add(new PendingLoad { name = sceneName, mode = mode, operation = op, requestFrame = Time.frameCount });
            return op;
        }

        /// <summary>
        /// The scene is unloaded and the operation completed within this call, even when no loaded
        /// scene has the name, and even when it is the last loaded scene. Unity unloads over later
        /// frames and refuses to unload the last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            SceneData data = loaded.Find(s => s.name == sceneName);
            if (data != null)
            {
                Unload(data);
            }
            op.Complete();
            return op;
        }

        internal static void MoveToDontDestroyOnLoad(GameObject go)
        {
            if (go.sceneData == dontDestroyOnLoad)
            {
                return;
            }
            go.sceneData.roots.Remove(go);
            dontDestroyOnLoad.roots.Add(go);
            go.transform.SetSceneRecursive(dontDestroyOnLoad);
        }

        // Called by EngineLoop at the start of each frame: async loads report progress over frames, then finish.
        internal static void ProcessFrame()
        {
            foreach (PendingLoad p in pending.ToArray())
            {
                if (p.operation == null)
                {
                    pending.Remove(p);
                    Load(p.name, p.mode);
                    continue;
                }
                if (p.operation.progressValue < 0.9f)
                {
                    p.operation.progressValue = 0.9f;
                    continue;
                }
                if (p.operation.allowSceneActivation)
                {
                    pending.Remove(p);
                    Load(p.name, p.mode);
                    p.operation.Complete();
                }
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            // Any name yields a new empty scene with buildIndex -1. Unity loads only scenes added
            // to the build settings, fills in their contents and build index, and logs an error
            // for other names.
            SceneData scene = new SceneData(name);
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in loaded.ToArray())
                {
                    Unload(old);
                }
            }
            loaded.Add(scene);
            SceneData previous = active;
            if (mode == LoadSceneMode.Single || active == null || !active.isLoaded)
            {
                active = scene;
                Time.MarkLevelLoad();
                activeSceneChanged?.Invoke(new Scene(previous), new Scene(scene));
            }
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject root in scene.roots.ToArray())
            {
                Object.DestroyImmediate(root);
            }
            scene.isLoaded = false;
            loaded.Remove(scene);
            sceneUnloaded?.Invoke(new Scene(scene));
        }
    }
}
