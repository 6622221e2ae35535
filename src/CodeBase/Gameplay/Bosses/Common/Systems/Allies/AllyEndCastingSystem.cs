/*
 * Each frame, flags every ally whose position is listed in an active, ready ability's
 * AllyPositions to end casting, then clears that ability's Ready so the step runs once.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of EndCastingSystem: flags each ally listed in the ability's AllyPositions to end
  /// casting.
  /// </summary>
  public class AllyEndCastingSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;

    public AllyEndCastingSystem(GameContext game, BossContext boss)
    {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility,
        BossMatcher.Ready,
        BossMatcher.BossDependant,
        BossMatcher.AllyEndCast,
        BossMatcher.AllyPositions));
      // Only allies that have a Conductor and an Affectable are matched, so an ally at a listed
      // position without them is not flagged.
      _allies = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AllyPosition, GameMatcher.Conductor, GameMatcher.Affectable));
    }

    public override void Execute()
    {
      // The abilities are iterated from a copy because clearing Ready removes an ability from the
      // group mid-loop.
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      {
        foreach (GameEntity ally in _allies)
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          ally.isEndCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
