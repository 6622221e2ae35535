/*
 * Settings for one spell level: the effect to create, its cooldown, display metadata and a hidden
 * cost. SchemeFor(level) picks the entry at index level − 1.
 */
using System;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  [Serializable]
  public class SpellLevelScheme
  {
    public EffectTypeId EffectTypeId;
    public float Cooldown;
    public SpellMetadata Metadata;
    
    [HideInInspector] public float Cost;
  }
}
