using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.StaticData.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace StaticData.Data
{
  /// <summary>
  /// Status effect icons by effect type. SmallIcons must hold None, the fallback; CategoryOverrides
  /// picks another icon for some categories of a type. It is a SerializedScriptableObject so Odin
  /// can serialize the dictionaries.
  /// </summary>
  [CreateAssetMenu(fileName = "StatusEffectIconsConfig", menuName = "Greedventory/Configs/StatusEffectIconsConfig")]
  public class StatusEffectIconsConfig : SerializedScriptableObject
  {
    public Dictionary<EffectTypeId, Sprite> SmallIcons = new Dictionary<EffectTypeId, Sprite>();
    public Dictionary<EffectTypeId, List<CategoryIcon>> CategoryOverrides = new Dictionary<EffectTypeId, List<CategoryIcon>>();
  }
}
