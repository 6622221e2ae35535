/*
 * Reacts to boss abilities that newly match AttackAbility, Index and Ready, and has every boss
 * with Conductor and Affectable start an attack through its first attached AttackBehaviour module.
 * The call passes the ability's index plus its Effects and AttackProjectile, or null for whichever
 * is missing.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using Gameplay.Bosses;
using Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using System.Linq;

namespace Gameplay.Bosses.Common.Systems {
  public class AttackAbilitySystem : ReactiveSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    public AttackAbilitySystem(GameContext game, BossContext boss) : base(boss) {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
    }
    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
      return context.CreateCollector(
        BossMatcher.AllOf(BossMatcher.AttackAbility, BossMatcher.Index, BossMatcher.Ready).Added()
      );
    }
    /// <summary>
    /// The trigger only records that components were added, so flags are re-checked at execute
    /// time; ActiveAbility is required here though not in the trigger.
    /// </summary>
    protected override bool Filter(BossEntity entity) {
      return entity.isAttackAbility && entity.isActiveAbility && entity.isReady;
    }
    protected override void Execute(List<BossEntity> entities) {
      foreach (var ability in entities) {
        foreach (var boss in _bosses) {
          // Cleared inside the boss loop, so with no matching boss the ability stays Ready.
          ability.isReady = false;
          // A boss with no AttackBehaviour module gets no attack; the ?. call skips a null cast
          // result.
          boss.GameMonster.AttachedModules.Find(x => x is AttackBehaviour).CastTo<AttackBehaviour>()
            ?.StartAttack(
              ability.Index,
              ability.hasEffects ? ability.Effects : null,
              ability.hasAttackProjectile ? ability.AttackProjectile : null
            );
        }
      }
    }
  }
}
