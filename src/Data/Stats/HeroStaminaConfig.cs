/*
 * Tunable stamina numbers; the only logic is AttackStaminaCost, which takes the cost from the
 * weapon.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace StaticData.Data
{
  /// <summary>
  /// Stamina costs of the hero's actions and the timings of stamina restoration.
  /// </summary>
  [CreateAssetMenu(fileName = "HeroStaminaConfig", menuName = "Greedventory/Configs/HeroStaminaConfig")]
  public class HeroStaminaConfig : ScriptableObject
  {
    public float BaseStrongAttackCost;
    public float WeaponStrongAttackMultiplier;
    public float BaseBlockedAttackStaminaCost;
    public float BlockedAttackStaminaMultiplier;
    public float RepelCost;
    public float TargetSpellCost;
    public float ElectricDamageRestoration;

    [Header("Restoration")]
    public float StaminaRestoreFreq;
    public float RestoreTickValue;
    public float RestoreDelaySeconds;

    /// <summary>
    /// A null weapon costs 0; otherwise the weapon's own StaminaCost is used, and no Base value
    /// here is added.
    /// </summary>
    public float AttackStaminaCost(Weapon weapon) =>
      weapon?.StaminaCost ?? 0;
  }
}
