/*
 * Handles apply-effect-on-ability entities that also list target ally positions. For each
 * affectable boss that has an ApplyEffectOnTargetBehaviour, it gathers the affectables of the ally
 * monsters standing at those positions and passes them, with the ability's index and effects, to
 * the behaviour. Ready is not part of the trigger or the filter.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class ApplyEffectOnAllySystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly IGroup<GameEntity> _allies;

    public ApplyEffectOnAllySystem(GameContext game, BossContext boss) : base(boss)
    {
      _bosses = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable));
      _allies = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher
        .AllOf(BossMatcher.ApplyEffectOnAbility, BossMatcher.ActiveAbility, BossMatcher.TargetAllyPositions,
          BossMatcher.Index, BossMatcher.Effects)
        .Added());

    protected override bool Filter(BossEntity entity) => entity.isActiveAbility && entity.hasTargetAllyPositions;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        // Ready is cleared once per ability, before the boss loop, so it is cleared even when no
        // boss has the behaviour.
        ability.isReady = false;

        foreach (GameEntity boss in _bosses)
        {
          ApplyEffectOnTargetBehaviour applier = boss.GameMonster.GetBehaviour<ApplyEffectOnTargetBehaviour>();
          if (applier == null) continue;

          // If the target positions are A and B and allies stand at A and C, only the ally at A is
          // collected. An empty list is still passed to the behaviour.
          List<IAffectable> targets = _allies.AsEnumerable()
            .Where(ally => ability.TargetAllyPositions.Contains(ally.AllyPosition))
            .Select(x => x.Affectable).ToList();

          applier.ApplyEffectsOnAbility(ability.Index, ability.Effects, boss.Affectable, targets);
        }
      }
    }
  }
}
