// Stand-in for the Unity engine: Resources, reading Resources/<path>.json beside the build into new objects (fields only, via Newtonsoft).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Stand-in only: the folder that plays the part of the build's Resources (tests point it elsewhere).
        public static string RootPath
        {
            get { return root; }
            set
            {
                root = value;
                loaded.Clear();
            }
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = Normalize(path);
            if (loaded.TryGetValue(key, out Object cached) && cached && systemTypeInstance.IsInstanceOfType(cached))
            {
                return cached;
            }
            Object asset = LoadFile(key, systemTypeInstance);
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            string key = Normalize(path);
            string folder = Path.Combine(root, key);
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    string relative = Path.GetRelativePath(root, file);
                    relative = relative.Substring(0, relative.Length - ".json".Length).Replace('\\', '/');
                    Object o = Load(relative, systemTypeInstance);
                    if (o != null)
                    {
                        result.Add(o);
                    }
                }
            }
            else
            {
                Object single = Load(key, systemTypeInstance);
                if (single != null)
                {
                    result.Add(single);
                }
            }
            return result.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type) => Object.FindObjectsOfType(type, true);

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.FindObjectsOfType<T>(true);

        /// <summary>
        /// This completes at once without freeing anything, and every asset stays in the load
        /// cache. Unity instead searches for unreferenced assets and unloads them over the
        /// following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        /// <summary>
        /// This is empty in this stub, so the asset stays in the load cache and later Load calls
        /// for its path return the same object. Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

        static Object LoadFile(string key, Type type)
        {
            string json = Path.Combine(root, key + ".json");
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindAnyFile(key);
                if (file == null)
                {
                    return null;
                }
                if (type == typeof(TextAsset) || !file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                }
            }
            if (!File.Exists(json) || type.IsAbstract || type == typeof(Object))
            {
                return null;
            }
            // GameObject and component types always give null and a warning here, unlike Unity,
            // where Resources.Load returns prefabs.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogWarning("Resources.Load: prefabs cannot be read from JSON (" + key + ").");
                return null;
            }
            string text = File.ReadAllText(json);
            Object asset;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateUnawakened(type);
                JsonConvert.PopulateObject(text, so, SerializedFields.IsOdinSerialized(type) ? UnityJson.OdinSettings : UnityJson.Settings);
                so.name = Path.GetFileName(key);
                so.SendCreated();
                asset = so;
            }
            else
            {
                asset = type.GetConstructor(Type.EmptyTypes) != null
                    ? (Object)Activator.CreateInstance(type)
                    : (Object)RuntimeHelpers.GetUninitializedObject(type);
                JsonConvert.PopulateObject(text, asset, UnityJson.Settings);
                asset.name = Path.GetFileName(key);
            }
            return asset;
        }

        static string FindAnyFile(string key)
        {
            string full = Path.Combine(root, key);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string baseName = Path.GetFileName(full);
            string[] files = Directory.GetFiles(folder, baseName + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            return files.Length > 0 ? files[0] : null;
        }
    }
}
