/*
 * Inspector component describing one directed attack: start object settings, impact marker
 * settings, attack prefab, damage and effects. The property wrappers read 0 and ignore writes when
 * the matching child setup is absent, so callers can adjust timings without null checks.
 * CopyEssence overwrites this setup's attack content from a DirectedAttackEssenceData.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class DirectedAttackSetup : MonoBehaviour
  {
    public AttackStartSetup Start;
    public ImpactMarkerSetup ImpactMarker;
    public DirectedAttack Prefab;
    public float Damage;
    public List<EffectDescription> Effects;
    public List<EffectDescription> GuaranteedEffects;

    public float StartDelay
    {
      get => Start == null ? 0 : Start.Delay;
      set
      {
        if (Start != null)
          Start.Delay = value;
      }
    }
    
    public float MarkerVisibleSeconds
    {
      get => ImpactMarker == null ? 0 : ImpactMarker.VisibleSeconds;
      set
      {
        if (ImpactMarker != null)
          ImpactMarker.VisibleSeconds = value;
      }
    }
    
    public float TakeStartPositionSeconds
    {
      get => Start?.TakePositionDuration ?? 0f;
      set
      {
        if (Start != null)
          Start.TakePositionDuration = value;
      }
    }

    /// <summary>
    /// Unlike the properties, this writes to Start directly, so Start must be set; the delay is
    /// copied only when withDelay is true, otherwise this setup keeps its own timing.
    /// </summary>
    public void CopyEssence(DirectedAttackEssenceData data, bool withDelay)
    {
      Prefab = data.Prefab;
      Damage = data.Damage;
      Effects = data.Effects;
      GuaranteedEffects = data.GuaranteedEffects;
      Start.Prefab = data.StartPrefab;
      Start.Blink = data.Blink;
      Start.BlinkDuration = data.BlinkDuration;
      if (withDelay)
        Start.Delay = data.Delay;
    }
  }
}
