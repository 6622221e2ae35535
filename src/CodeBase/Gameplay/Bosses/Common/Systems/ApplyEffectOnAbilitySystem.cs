/*
 * Reacts when a boss ability gains the apply-effect-on-ability, active, index, effects and ready
 * components. It passes the ability's index and effects, the boss as producer, and the boss's
 * world position to each affectable boss's ApplyEffectOnAbilityBehaviour. Abilities that carry
 * target ally positions are excluded by the filter and left to the ally-targeting system.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class ApplyEffectOnAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public ApplyEffectOnAbilitySystem(GameContext game, BossContext boss) : base(boss) =>
      _bosses = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.AllOf(BossMatcher.ApplyEffectOnAbility, BossMatcher.ActiveAbility,
          BossMatcher.Index, BossMatcher.Effects, BossMatcher.Ready)
        .Added());

    protected override bool Filter(BossEntity entity) => entity.isReady && entity.isActiveAbility && !entity.hasTargetAllyPositions;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        foreach (GameEntity boss in _bosses)
        {
          ability.isReady = false;

          ApplyEffectOnAbilityBehaviour applier = boss.GameMonster.GetBehaviour<ApplyEffectOnAbilityBehaviour>();
          // A boss whose monster lacks this behaviour is skipped, but the ability has already been
          // marked not ready.
          if (applier != null)
            applier.ApplyEffectsOnAbility(ability.Index, ability.Effects, boss.Affectable, boss.WorldPosition);
        }
      }
    }
  }
}
