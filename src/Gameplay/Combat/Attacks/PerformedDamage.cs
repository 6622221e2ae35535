/*
 * Describes one outgoing damage instance before a target applies it: the amount, where it
 * happened, how it may be avoided, its element and origin, and who produced it. The constructor
 * copies each argument into the public field of the same meaning without checking or changing it.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Mechanics;
using UnityEngine;

namespace Gameplay.Combat.Attacks {
  public class PerformedDamage {
    public float Damage;
    public bool CanBeDodged;
    public bool IsPure;
    public IAffectable Source;
    public Element DamageElement;
    public DamageOrigin Origin;
    public Vector2 WorldPos;
    public float CritModifier;
    public bool CanBlowUpEnemy;
    public bool IsElectric;
    
    /// <summary>
    /// The last two flags are optional and default to false.
    /// </summary>
    public PerformedDamage(float damage, Vector2 worldPos, bool canBeDodged, Element damageElement, DamageOrigin origin, IAffectable source, float critModifier, bool isPure, bool canBlowUpEnemy = false, bool isElectric = false) {
      Damage = damage;
      WorldPos = worldPos;
      CanBeDodged = canBeDodged;
      DamageElement = damageElement;
      Origin = origin;
      Source = source;
      CritModifier = critModifier;
      IsPure = isPure;
      CanBlowUpEnemy = canBlowUpEnemy;
      IsElectric = isElectric;
    }
  }
}
