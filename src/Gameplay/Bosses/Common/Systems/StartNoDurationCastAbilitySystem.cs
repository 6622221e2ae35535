/*
 * Each run copies only the cast index of every ready, active, boss-dependant StartCast ability
 * onto each boss with Affectable and flags the boss to start casting. Unlike the duration variant,
 * any CastDuration already on the boss is left as it was. Clearing Ready removes the ability from
 * the group.
 */
using Entitas;

using Gameplay.Bosses;
namespace Gameplay.Bosses.Common.Systems {
  public class StartNoDurationCastAbilitySystem : CodeBase.Infrastructure.Systems.BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public StartNoDurationCastAbilitySystem(GameContext game, BossContext boss) {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
          BossMatcher.ActiveAbility, 
          BossMatcher.Ready, 
          BossMatcher.BossDependant, 
          BossMatcher.StartCast, 
          BossMatcher.CastIndex));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable));
    }

    public override void Execute() {
      foreach (var ability in _abilities.GetEntities(Buffer)) {
        foreach (var boss in _bosses) {
          boss.ReplaceCastIndex(ability.CastIndex)
            .isStartCasting = true;
          ability.isReady = false;
        }
      }
    }
  }
}
