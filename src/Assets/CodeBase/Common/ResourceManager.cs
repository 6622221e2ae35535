/*
 * Caches Resources.Load results by path in three static dictionaries: general objects, audio clips
 * and sprite arrays. Entries persist until CleanUp clears all three.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public class ResourceManager
  {
    private static readonly Dictionary<string, Object> ResourceCache = new Dictionary<string, Object>();
    private static readonly Dictionary<string, AudioClip> AudioCache = new Dictionary<string, AudioClip>();
    private static readonly Dictionary<string, Sprite[]> SpritesheetCache = new Dictionary<string, Sprite[]>();

    public static T Get<T>(string path) where T : Object
    {
      // A failed load caches null too, so later calls for that path return null without retrying.
      if (ResourceCache.ContainsKey(path) == false)
        ResourceCache[path] = Resources.Load<T>(path);

      // as T yields null when the same path was first cached under a different type.
      return ResourceCache[path] as T;
    }

    public static AudioClip GetAudioClip(string path)
    {
      if (AudioCache.ContainsKey(path) == false)
        AudioCache[path] = Resources.Load<AudioClip>(path);

      return AudioCache[path];
    }

    public static Sprite[] GetSprites(string path)
    {
      // A null or empty path returns null before the cache is touched.
      if (string.IsNullOrEmpty(path))
        return null;

      if (SpritesheetCache.ContainsKey(path) == false)
        SpritesheetCache.Add(path, Resources.LoadAll<Sprite>(path));

      return SpritesheetCache[path];
    }

    public static void CleanUp()
    {
      ResourceCache.Clear();
      AudioCache.Clear();
      SpritesheetCache.Clear();
    }
  }
}
