/*
 * Collects every component of type T from all loaded scenes, inactive objects included, by calling
 * GetComponentsInChildren(true) on each scene's root objects. Scenes that are counted but not
 * loaded are skipped. Results come ordered by scene index, then by root object order.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace CodeBase.Common
{
    public static class FindObjectsOfType
    {
        public static List<T> FindObjectsOfTypeAll<T>()
        {
            var results = new List<T>();
            for (var i = 0; i < SceneManager.sceneCount; i++)
            {
                var s = SceneManager.GetSceneAt(i);
                if (s.isLoaded)
                {
                    var allGameObjects = s.GetRootGameObjects();
                    foreach (var go in allGameObjects)
                        results.AddRange(go.GetComponentsInChildren<T>(true));
                }
            }
            return results;
        }
    }
}
