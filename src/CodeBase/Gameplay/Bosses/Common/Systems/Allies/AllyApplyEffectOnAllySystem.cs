/*
 * Reacts when an ally effect ability that names target positions gains its components. Each ally
 * at the ability's AllyPosition applies the ability's effects, through its
 * ApplyEffectOnTargetBehaviour, to the Affectable of every ally whose position is in
 * TargetAllyPositions. Filter rechecks at execution time, so an ability that has since lost
 * ActiveAbility or TargetAllyPositions is skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of ApplyEffectOnAllySystem: the ally at the ability's AllyPosition applies the
  /// effects to the allies listed in TargetAllyPositions.
  /// </summary>
  public class AllyApplyEffectOnAllySystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;

    public AllyApplyEffectOnAllySystem(GameContext game, BossContext boss) : base(boss) =>
      _allies = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher
        .AllOf(BossMatcher.AllyApplyEffectOnAbility, BossMatcher.ActiveAbility, BossMatcher.AllyPosition,
          BossMatcher.TargetAllyPositions, BossMatcher.Index, BossMatcher.Effects)
        .Added());

    protected override bool Filter(BossEntity entity) => entity.isActiveAbility && entity.hasTargetAllyPositions;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        // Ready is cleared before any ally is looked for, so the ability stops being ready even
        // when no ally stands at its position.
        ability.isReady = false;

        foreach (GameEntity ally in _allies)
        {
          if (ally.AllyPosition != ability.AllyPosition)
            continue;

          ApplyEffectOnTargetBehaviour applier = ally.GameMonster.GetBehaviour<ApplyEffectOnTargetBehaviour>();
          if (applier == null) continue;

          // The target list is built for each caster from the whole ally group. The caster is
          // included when its own position is listed, and the list is empty when no listed
          // position is occupied. Example: TargetAllyPositions {A, C} with allies at A, B and C
          // gives the A and C allies.
          List<IAffectable> targets = _allies.AsEnumerable()
            .Where(target => ability.TargetAllyPositions.Contains(target.AllyPosition))
            .Select(x => x.Affectable).ToList();

          applier.ApplyEffectsOnAbility(ability.Index, ability.Effects, ally.Affectable, targets);
        }
      }
    }
  }
}
