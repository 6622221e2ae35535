/*
 * Reports whether no entity matches a set of component names. It counts game entities, or boss
 * entities when no game names are set. Construct turns the names into component indices once and
 * creates a counting system only for each non-empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using UnityEngine;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class EntityWithComponentsIsNotPresent : NodeCondition
  {
    [SerializeField] private List<string> _gameComponentNames = new List<string>();
    [SerializeField] private List<string> _bossComponentNames = new List<string>();
    
    private CountMatchingEntitiesSystem<GameEntity> _countMatchingGameEntities;
    private CountMatchingEntitiesSystem<BossEntity> _countMatchingBossEntities;

    [Inject]
    public void Construct(ISystemFactory systems)
    {
      if (!_gameComponentNames.IsNullOrEmpty()) 
        _countMatchingGameEntities = systems.Create<CountMatchingEntitiesSystem<GameEntity>>(GameComponentIndices());
      
      if (!_bossComponentNames.IsNullOrEmpty()) 
        _countMatchingBossEntities = systems.Create<CountMatchingEntitiesSystem<BossEntity>>(BossComponentIndices());
    }

    public override bool Satisfied(List<AbilityNode> history)
    {
      // A non-empty game list decides the result on its own, and the boss list is then ignored. If
      // the counting system is null, the lifted comparison with 0 is false.
      if (!_gameComponentNames.IsNullOrEmpty()) 
        return _countMatchingGameEntities?.Evaluate() == 0;
      
      return !_bossComponentNames.IsNullOrEmpty() && _countMatchingBossEntities?.Evaluate() == 0;
    }

    /// <summary>
    /// Array.IndexOf gives -1 for a name missing from the lookup, and that -1 is passed to the
    /// system as is.
    /// </summary>
    private int[] GameComponentIndices() => 
      _gameComponentNames?.Select(c => Array.IndexOf(GameComponentsLookup.componentNames, c)).ToArray();

    private int[] BossComponentIndices() => 
      _bossComponentNames?.Select(c => Array.IndexOf(BossComponentsLookup.componentNames, c)).ToArray();
  }
}
