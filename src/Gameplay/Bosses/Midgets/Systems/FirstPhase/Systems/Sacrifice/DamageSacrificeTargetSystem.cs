/*
 * Lands the sacrificial strike on a midget boss that has performed the sacrificial attack and
 * holds an active sacrifice target. It clears both attack flags and resets the ability's
 * CancelledAttacks to zero. It then plays the attack FX at the target and creates a Radiance
 * fast-strike damage effect from the boss onto the target's monster.
 */
using Assets.CodeBase.View.Components;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class DamageSacrificeTargetSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _sacrificialAttackAbilities;
    private readonly IGroup<BossEntity> _setups;

    public DamageSacrificeTargetSystem(GameContext game, BossContext midgetBoss)
    {
      _bosses =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable,
          GameMatcher.PerformedSacrificialAttack, GameMatcher.ActiveSacrificeTarget));

      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
      _sacrificialAttackAbilities =
        midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.SacrificeAttackAbility, BossMatcher.CancelledAttacks,
          BossMatcher.Damage));
    }

    public override void Execute()
    {
      // Bosses are buffered because clearing isPerformedSacrificialAttack removes them from the
      // group mid-loop. Without an ability or setup entity the flags stay set and the hit waits.
      foreach (GameEntity boss in _bosses.GetEntities(Buffer))
      foreach (BossEntity attackAbilityEntity in _sacrificialAttackAbilities)
      foreach (BossEntity setup in _setups)
      {
        ResetAttacking(boss);
        attackAbilityEntity.ReplaceCancelledAttacks(0);
        InstantiateFx(setup.MidgetBossSetup.AttackSpriteFxPref,
          boss.ActiveSacrificeTarget.WorldPosition);
        // The damage amount comes from the ability entity, not from the setup.
        CreateEffectEntity.AsDamageEffect(attackAbilityEntity.Damage,
          boss.ActiveSacrificeTarget.WorldPosition, Element.Radiance,
          DamageOrigin.FastStrike, boss.Affectable, boss.ActiveSacrificeTarget.Monster);
      }
    }

    private static void ResetAttacking(GameEntity boss)
    {
      boss.isStartingSacrificialAttack = false;
      boss.isPerformedSacrificialAttack = false;
    }

    private static void InstantiateFx(SpriteFX fx, Vector3 worldPosition) =>
      Object.Instantiate(fx).Play(worldPosition);
  }
}
