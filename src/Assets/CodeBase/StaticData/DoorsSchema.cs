/*
 * Asset, creatable from the editor's asset menu, that stores the DoorExitByGuid string-to-string
 * dictionary through Odin's serializer.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.CodeBase.StaticData
{
  [CreateAssetMenu(menuName = "Greedventory/Doors Schema")]
  public class DoorsSchema : SerializedScriptableObject
  {
    public Dictionary<string, string> DoorExitByGuid = new Dictionary<string, string>();
  }
}
