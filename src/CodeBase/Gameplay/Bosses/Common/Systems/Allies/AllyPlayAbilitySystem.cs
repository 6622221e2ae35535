/*
 * Each frame, for every active, ready ability of this kind, plays the ability's Index through the
 * Conductor of every ally whose position is in AllyPositions. It then clears Ready, so the ability
 * is played only once.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of PlayAbilitySystem: plays the ability Index through the Conductor of each ally
  /// listed in AllyPositions.
  /// </summary>
  public class AllyPlayAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;

    public AllyPlayAbilitySystem(GameContext game, BossContext boss)
    {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility,
        BossMatcher.Ready,
        BossMatcher.BossDependant,
        BossMatcher.AllyPlayAbility,
        BossMatcher.Index,
        BossMatcher.AllyPositions));
      _allies = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.AllyPosition, GameMatcher.Conductor));
    }

    public override void Execute()
    {
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      {
        foreach (GameEntity ally in _allies)
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          // Allies without a Conductor are not in _allies, so they never play, even when they
          // stand at a listed position.
          ally.Conductor.PlayAbility(ability.Index);
          ability.isReady = false;
        }
      }
    }
  }
}
