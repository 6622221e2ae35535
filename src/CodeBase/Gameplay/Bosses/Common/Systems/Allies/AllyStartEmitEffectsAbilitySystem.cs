/*
 * Each frame, pairs every ally that has a GameMonster with every active, ready ability of this
 * kind. Where the ally's position is in AllyPositions, it clears Ready and switches on the ally's
 * EmitEffects behaviour with the ability's EmitParams.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of StartEmitEffectsAbilitySystem: turns on effect emission, with the ability's
  /// EmitParams, on each ally listed in AllyPositions.
  /// </summary>
  public class AllyStartEmitEffectsAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _allyBuffer;

    public AllyStartEmitEffectsAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster));
      _abilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.AllyStartEmitEffectsAbility,
        BossMatcher.AllyPositions, BossMatcher.ActiveAbility, BossMatcher.Ready));
      _allyBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // Abilities are reread for each ally, so an ability cleared by an earlier ally is not seen
      // by later allies. The buffers keep the loops off groups that change as Ready is removed.
      foreach (GameEntity ally in _allies.GetEntities(_allyBuffer))
      {
        foreach (BossEntity ability in _abilities.GetEntities(Buffer))
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          ability.isReady = false;

          // EmitParams is read here even though the matcher does not require it, so abilities of
          // this kind need it set.
          ally.GameMonster.GetBehaviour<EmitEffects>().SwitchOn(ability.EmitParams);
        }
      }
    }
  }
}
