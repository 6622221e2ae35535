/*
 * Asset that maps each armor set type to its damage scaling bonuses; as an Odin serialized object
 * it can store the dictionary directly.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Mechanics.Items;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Data.Stats
{
  [CreateAssetMenu(fileName = "WeaponScalingDmgStatConfig",
    menuName = "Greedventory/Configs/WeaponScalingDmgStatConfig")]
  public class WeaponScalingDmgStatConfig : SerializedScriptableObject
  {
    public Dictionary<ArmorSetType, DmgScaleBonus[]> DataByArmorSet = new Dictionary<ArmorSetType, DmgScaleBonus[]>();
  }
}
