/*
 * Each frame, pairs every ally with every active, ready ability of this kind. Where the ally's
 * position is listed in the ability's AllyPositions, it clears the ability's Ready and switches
 * off that ally's EmitEffects behaviour.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of EndEmitEffectsAbilitySystem: stops effect emission on each ally listed in
  /// AllyPositions.
  /// </summary>
  public class AllyEndEmitEffectsAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _allyBuffer;

    public AllyEndEmitEffectsAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster));
      _abilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.AllyEndEmitEffectsAbility,
        BossMatcher.AllyPositions, BossMatcher.ActiveAbility, BossMatcher.Ready));
      _allyBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // Both groups are read into buffers, and the ability list is reread for each ally. Clearing
      // Ready drops an ability from the group, so once an earlier ally has cleared an ability,
      // later allies no longer see it.
      foreach (GameEntity ally in _allies.GetEntities(_allyBuffer))
      {
        foreach (BossEntity ability in _abilities.GetEntities(Buffer))
        {
          if (!ability.AllyPositions.Contains(ally.AllyPosition))
            continue;

          ability.isReady = false;

          ally.GameMonster.GetBehaviour<EmitEffects>().SwitchOff();
        }
      }
    }
  }
}
