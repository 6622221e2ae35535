/*
 * Holds while the boss phase computed by an evaluation system equals the configured Phase.
 */
using System;
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using Zenject;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.Gameplay.Mechanics;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
  [Serializable]
  public class IsInPhase : NodeCondition
  {
    public BossPhase Phase;
    
    private BossPhaseEvaluationSystem _evaluateBossPhase;

    [Inject]
    public void Construct(ISystemFactory systems) => 
      _evaluateBossPhase = systems.Create<BossPhaseEvaluationSystem>();

    /// <summary>
    /// The phase is evaluated again on each call, while the system is created once in Construct,
    /// which must run before the first call.
    /// </summary>
    public override bool Satisfied(List<AbilityNode> history) => 
      _evaluateBossPhase.Evaluate() == Phase;
  }
}
