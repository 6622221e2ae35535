/*
 * Each frame, for every active, ready ability of this kind, gives each ally whose position is in
 * AllyPositions the ability's CastIndex and flags it to start casting, then clears Ready. Unlike
 * the timed ally cast, no CastDuration is written here.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of StartNoDurationCastAbilitySystem: starts an open cast on each ally listed in the
  /// ability's AllyPositions.
  /// </summary>
  public class AllyStartNoDurationCastAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;

    public AllyStartNoDurationCastAbilitySystem(GameContext game, BossContext boss)
    {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility,
        BossMatcher.Ready,
        BossMatcher.BossDependant,
        BossMatcher.AllyStartCast,
        BossMatcher.CastIndex,
        BossMatcher.AllyPositions));
      _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.Affectable));
    }

    public override void Execute()
    {
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      {
        foreach (GameEntity ally in _allies)
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          // Any CastDuration the ally still carries from an earlier cast is left unchanged.
          ally.ReplaceCastIndex(ability.CastIndex)
            .isStartCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
