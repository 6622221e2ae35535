/*
 * Makes its monster immortal at start. The first time the monster's hp percentage drops to
 * TriggerHpPercentage or below, it stops the monster's attacks and plays ability 1. When the
 * conductor then leaves the Ability1 state, the enemy pack exits battle as defeated, and the
 * monster is either killed or deactivated.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Gameplay.BehaviourModules.Common;
using Mechanics;
using UnityEngine;
using Zenject;
using Assets.CodeBase.View.Controllers.Enemies;

namespace Gameplay.BehaviourModules
{
  public class LowHpImmortalRetreat : BehaviourModule
  {
    public float TriggerHpPercentage = .3f;
    public bool KillInsteadOfDeactivate;

    /// <summary>
    /// Set once the retreat starts, so Update never starts it again.
    /// </summary>
    private bool _triggered;
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack) => 
      _enemyPack = enemyPack;

    protected override void OnStart()
    {
      Parent.Monster.Immortalize();
      // CleanUp removes this handler; without that, it could still run after the module is cleaned
      // up.
      Conductor.StateExited += CheckRetreatFinished;
    }

    public override void Update()
    {
      if (_triggered) 
        return;
      
      if (Parent.Monster.CurrentHpPercentage <= TriggerHpPercentage)
      {
        Retreat();
        _triggered = true;
      }
    }

    private void Retreat()
    {
      Parent.GetComponent<AttackBehaviour>().enabled = false;
      Parent.Conductor.PlayAbility(1);
    }

    private void CheckRetreatFinished(EnemyState state)
    {
      //Index of retreat clip
      if(state != EnemyState.Ability1)
        return;

      _enemyPack.ExitBattleDefeated();

      if (KillInsteadOfDeactivate)
        Parent.KillMonster();
      else
        Parent.DeactivateGameObject();
    }

    public override void CleanUp()
    {
      base.CleanUp();
      Conductor.StateExited -= CheckRetreatFinished;
    }
  }
}
