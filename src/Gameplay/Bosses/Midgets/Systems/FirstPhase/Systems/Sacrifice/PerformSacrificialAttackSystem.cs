/*
 * Starts a sacrificial attack when the sacrifice ability's cooldown is up and a midget boss has an
 * active sacrifice target. It calls PerformSacrificialAttack on the boss and puts the ability back
 * on cooldown with a value of 2.
 */
using CodeBase.Infrastructure.Systems;
using Common.Timers.Cooldowns;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class PerformSacrificialAttackSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _sacrificialAttackAbilities;
    private readonly IGroup<GameEntity> _bosses;

    public PerformSacrificialAttackSystem(GameContext game, BossContext midgetBoss)
    {
      _bosses =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable,
          GameMatcher.ActiveSacrificeTarget));

      _sacrificialAttackAbilities =
        midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.SacrificeAttackAbility, BossMatcher.CooldownUp));
    }

    public override void Execute()
    {
      foreach (BossEntity abilityEntity in _sacrificialAttackAbilities.GetEntities(Buffer))
      foreach (GameEntity bossEntity in _bosses)
      {
        bossEntity.PerformSacrificialAttack();
        // If no boss matches, the ability keeps its CooldownUp state and fires as soon as a target
        // appears.
        abilityEntity.PutOnCooldown(2f);
      }
    }
  }
}
