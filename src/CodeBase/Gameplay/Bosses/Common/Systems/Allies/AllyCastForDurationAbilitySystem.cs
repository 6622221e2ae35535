/*
 * Each frame, for every active, ready ability of this kind, gives every ally at the ability's
 * AllyPosition the ability's CastIndex and CastDuration and flags that ally to start casting. It
 * then clears Ready, so the cast is started only once.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of CastForDurationAbilitySystem: starts a timed cast on the ally standing at the
  /// ability's AllyPosition.
  /// </summary>
  public class AllyCastForDurationAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;

    public AllyCastForDurationAbilitySystem(GameContext game, BossContext boss)
    {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility,
        BossMatcher.Ready,
        BossMatcher.BossDependant,
        BossMatcher.CastDuration,
        BossMatcher.AllyCastForDurationAbility,
        BossMatcher.CastIndex,
        BossMatcher.AllyPosition));
      _allies = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AllyPosition,
        GameMatcher.Affectable));
    }

    public override void Execute()
    {
      // The abilities are copied into Buffer because clearing Ready removes an ability from
      // _abilities during the loop.
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      {
        foreach (GameEntity ally in _allies)
        {
          if (ally.AllyPosition != ability.AllyPosition)
            continue;

          // The index and duration are already in place by the time StartCasting is set on the
          // ally.
          ally.ReplaceCastIndex(ability.CastIndex)
            .ReplaceCastDuration(ability.CastDuration)
            .isStartCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
