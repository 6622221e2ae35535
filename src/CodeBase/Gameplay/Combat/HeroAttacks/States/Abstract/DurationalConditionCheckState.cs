/*
 * Marker base that adds nothing to DurationalState. HeroAttackService checks for it so that a
 * charge request can interrupt these states.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract
{
  public abstract class DurationalConditionCheckState : DurationalState
  {
    protected DurationalConditionCheckState(MoveStateTimer stateTimer) : base(stateTimer) { }
  }
}
