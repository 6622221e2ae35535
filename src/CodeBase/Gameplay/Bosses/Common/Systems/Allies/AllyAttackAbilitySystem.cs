/*
 * Reacts when an ally attack ability becomes ready, and starts the attack on the AttackBehaviour
 * of each ally whose position is in AllyPositions. The collector fires when Ready is added
 * alongside the other listed components. Filter then also requires ActiveAbility, which the
 * trigger does not list.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using Gameplay.BehaviourModules.Common;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of AttackAbilitySystem: starts the attack on the AttackBehaviour of each ally whose
  /// AllyPosition is listed in the ability's AllyPositions.
  /// </summary>
  public class AllyAttackAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;

    public AllyAttackAbilitySystem(GameContext game, BossContext boss) : base(boss) =>
      _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.AllOf(BossMatcher.AllyAttackAbility, BossMatcher.AllyPositions,
          BossMatcher.Index, BossMatcher.Ready)
        .Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isAllyAttackAbility && entity.isActiveAbility && entity.isReady;

    protected override void Execute(List<BossEntity> entities)
    {
      foreach (BossEntity ability in entities)
      {
        foreach (GameEntity ally in _allies)
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          // Ready is cleared only once an ally matches, so an ability with no ally at any listed
          // position stays ready.
          ability.isReady = false;
          // Effects and the projectile are optional, and a missing component is passed as null.
          // StartAttack runs only when the cast to AttackBehaviour yields a value.
          ally.GameMonster.AttachedModules.Find(x => x is AttackBehaviour).CastTo<AttackBehaviour>()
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
