/*
 * Base for timed attack states. Each FixedUpdate advances the injected MoveStateTimer, and
 * subclasses read its Duration.
 */
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract
{
  public abstract class DurationalState : IHeroAttackState, IFixedUpdatable
  {
    protected readonly MoveStateTimer StateTimer;
    protected float Duration => StateTimer.Duration;

    public DurationalState(MoveStateTimer stateTimer)
    {
      StateTimer = stateTimer;
    }

    /// <summary>
    /// The timer advances on the fixed update, using the delta time ITime reports.
    /// </summary>
    public virtual void FixedUpdate() =>
      StateTimer.Tick();
  }
}
