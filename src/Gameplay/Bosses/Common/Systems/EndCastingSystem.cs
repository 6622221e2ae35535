/*
 * Turns every ready, active, boss-dependant EndCast ability into an isEndCasting flag on each boss
 * with Conductor and Affectable. Clearing Ready takes the ability out of the group, so it acts
 * once until something readies it again.
 */
using Entitas;

using Gameplay.Bosses;
namespace Gameplay.Bosses.Common.Systems {
  public class EndCastingSystem : CodeBase.Infrastructure.Systems.BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public EndCastingSystem(GameContext game, BossContext boss) {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
          BossMatcher.ActiveAbility,
          BossMatcher.Ready,
          BossMatcher.BossDependant,
          BossMatcher.EndCast));
      _bosses = game.GetGroup(GameMatcher.AllOf(
      GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
    }

    public override void Execute() {
      foreach (var ability in _abilities.GetEntities(Buffer)) {
        foreach (var boss in _bosses) {
          boss.isEndCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
