/*
 * Each run forwards the Index of every ready, active, boss-dependant PlayAbility entity to the
 * Conductor of each boss, then clears Ready. That drops the ability from the matcher group, so it
 * plays once per arming, and the buffered copy keeps the loop valid while membership changes.
 */
using Entitas;
using Gameplay.Bosses;
using CodeBase.Infrastructure.Systems;

namespace Gameplay.Bosses.Common.Systems {
  public class PlayAbilitySystem : BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public PlayAbilitySystem(GameContext game, BossContext boss) {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility,
        BossMatcher.Ready,
        BossMatcher.BossDependant,
        BossMatcher.PlayAbility, 
        BossMatcher.Index)); 
      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Boss, GameMatcher.Conductor));
    }

    public override void Execute() {
      foreach(var ability in _abilities.GetEntities(Buffer)) {
        foreach(var boss in _bosses) {
          boss.Conductor.PlayAbility(ability.Index);
          ability.isReady = false;
        }
      }
    }
  }
}
