/*
 * Reacts when an ally effect ability gains its listed components, and makes each ally at the
 * ability's AllyPosition apply the ability's effects, from its own world position, through its
 * ApplyEffectOnAbilityBehaviour. The collector fires when those components are added. Filter then
 * rechecks each ability at execution time, so an ability that has lost ActiveAbility, or that
 * carries TargetAllyPositions, is dropped.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of ApplyEffectOnAbilitySystem: the ally at the ability's AllyPosition applies the
  /// effects on its ability; the variant with ally targets is left to AllyApplyEffectOnAllySystem.
  /// </summary>
  public class AllyApplyEffectOnAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;

    public AllyApplyEffectOnAbilitySystem(GameContext game, BossContext boss) : base(boss) =>
      _allies = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.AllOf(BossMatcher.AllyApplyEffectOnAbility, BossMatcher.ActiveAbility,
          BossMatcher.AllyPosition, BossMatcher.Index, BossMatcher.Effects)
        .Added());

    /// <summary>
    /// The trigger does not exclude TargetAllyPositions, so this check is what keeps targeted
    /// abilities out of this system.
    /// </summary>
    protected override bool Filter(BossEntity entity) => entity.isActiveAbility && !entity.hasTargetAllyPositions;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        foreach (GameEntity ally in _allies)
        {
          if (ally.AllyPosition != ability.AllyPosition)
            continue;

          // Ready is cleared only once an ally matches, so an ability with no ally at its position
          // stays ready.
          ability.isReady = false;

          ApplyEffectOnAbilityBehaviour applier = ally.GameMonster.GetBehaviour<ApplyEffectOnAbilityBehaviour>();
          // An ally without the behaviour applies nothing, but the ability has already lost Ready
          // above.
          if (applier != null)
            applier.ApplyEffectsOnAbility(ability.Index, ability.Effects, ally.Affectable, ally.WorldPosition);
        }
      }
    }
  }
}
