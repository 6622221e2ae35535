/*
 * Resets CancelledAttacks to zero on every sacrifice ability whenever a boss-dependant summon
 * appears. This restarts the count for each new sacrifice.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class ResetCancelledAttacksOnNewSummon : ReactiveSystem<GameEntity>
  {
    private readonly IGroup<BossEntity> _sacrificialAttackAbilities;

    public ResetCancelledAttacksOnNewSummon(GameContext game, BossContext midgetBoss) : base(game) =>
      _sacrificialAttackAbilities =
        midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.SacrificeAttackAbility, BossMatcher.CancelledAttacks,
          BossMatcher.Damage));

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.Summon.Added());

    /// <summary>
    /// Collected entities can change before execution, so both flags are checked again here.
    /// </summary>
    protected override bool Filter(GameEntity entity) =>
      entity.isSummon && entity.isBossDependant;

    protected override void Execute(List<GameEntity> entities)
    {
      // The reset repeats once per new summon; the result is the same zero.
      foreach (GameEntity _ in entities)
      foreach (BossEntity attackAbilityEntity in _sacrificialAttackAbilities)
        attackAbilityEntity.ReplaceCancelledAttacks(0);
    }
  }
}
