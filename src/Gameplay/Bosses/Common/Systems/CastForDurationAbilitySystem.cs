/*
 * Each run copies the cast index and cast duration of every ready, active, boss-dependant
 * cast-for-duration ability onto every boss with Affectable and flags it to start casting.
 * Clearing Ready then removes the ability from the group so it fires once per arming.
 */
using Entitas;

using Gameplay.Bosses;
namespace Gameplay.Bosses.Common.Systems {
  public class CastForDurationAbilitySystem : CodeBase.Infrastructure.Systems.BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public CastForDurationAbilitySystem(GameContext game, BossContext boss) {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
          BossMatcher.ActiveAbility,
          BossMatcher.Ready,
          BossMatcher.BossDependant,
          BossMatcher.CastDuration,
          BossMatcher.CastForDurationAbility,
          BossMatcher.CastIndex));
      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Boss, 
        GameMatcher.Affectable));
    }

    public override void Execute() {
      foreach (var ability in _abilities.GetEntities(Buffer)) {
        foreach (var boss in _bosses) {
          // Replace overwrites earlier values, so if several abilities qualify in one run, the
          // last one processed sets the boss's cast.
          boss.ReplaceCastIndex(ability.CastIndex)
            .ReplaceCastDuration(ability.CastDuration)
            .isStartCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
