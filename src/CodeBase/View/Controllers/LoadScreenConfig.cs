/*
 * Asset that maps scene names to loading-screen sprites, which are looked up by scene name.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.View.Controllers
{
  [CreateAssetMenu(menuName = "Greedventory/LoadScreenConfig", fileName = "loadScreenConfig")]
  public class LoadScreenConfig : SerializedScriptableObject
  {
    public Sprite Default;
    public Dictionary<string, Sprite> ScreenBySceneName;

    public Sprite GetLoadingScreen(string sceneName)
    {
      // A scene name with no entry in the dictionary yields null.
      if (ScreenBySceneName.TryGetValue(sceneName, out var sprite)) 
        return sprite;

      return null;
    }
  }
}
