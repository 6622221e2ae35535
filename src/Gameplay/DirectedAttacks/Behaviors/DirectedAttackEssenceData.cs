/*
 * Snapshot of a directed attack setup's transferable fields, used with
 * DirectedAttackSetup.CopyEssence to copy one setup's content onto another.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class DirectedAttackEssenceData
  {
    public DirectedAttack Prefab;
    public float Damage;
    public List<EffectDescription> Effects;
    public List<EffectDescription> GuaranteedEffects;
    public DirectedAttackStart StartPrefab;
    public GameObject Blink;
    public float BlinkDuration;
    public float Delay;

    /// <summary>
    /// Reads from.Start without a null check, so the source must have a Start; the effect lists are
    /// shared references, not copies.
    /// </summary>
    public DirectedAttackEssenceData(DirectedAttackSetup from)
    {
      Prefab = from.Prefab;
      Damage = from.Damage;
      Effects = from.Effects;
      GuaranteedEffects = from.GuaranteedEffects;
      StartPrefab = from.Start.Prefab;
      Blink = from.Start.Blink;
      BlinkDuration = from.Start.BlinkDuration;
      Delay = from.Start.Delay;
    }
  }
}
