/*
 * Holds one damage instance as a target received it: the amount actually applied, its element,
 * position, origin, crit modifier, the target's substance and the flags. The constructor also
 * builds a LastDamageSource snapshot of the attacker and copies the element, origin and flags onto
 * it.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Mechanics;
using UnityEngine;

namespace Gameplay.Combat.Attacks {
  public class TakenDamage {
    public float ActualDamage;
    public float CritModifier;
    public LastDamageSource LastSource;
    public DamageOrigin Origin;
    public Element Element;
    public Substance TargetSubstance;
    public Vector2 WorldPos;
    public bool IsPure;
    public bool CanBlowUpEnemy;
    public bool IsElectric;

    public TakenDamage(float actualDamage, Element element, Vector2 worldPos, DamageOrigin origin, float critModifier, IAffectable lastSource, Substance targetSubstance, bool isPure,
      bool canBlowUpEnemy = false, bool isElectric = false) {
      ActualDamage = actualDamage;
      Element = element;
      WorldPos = worldPos;
      Origin = origin;
      CritModifier = critModifier;
      TargetSubstance = targetSubstance;
      IsPure = isPure;
      CanBlowUpEnemy = canBlowUpEnemy;
      IsElectric = isElectric;
      // The source's front order comes from its appearance's Order and its toughness from the
      // source itself, so a null lastSource throws here.
      LastSource = new LastDamageSource(lastSource, lastSource.Appearance.Order, lastSource.Toughness) { Element = element, Origin = origin, CanBlowUpEnemy = canBlowUpEnemy, IsElectric = isElectric };
    }
  }
}
