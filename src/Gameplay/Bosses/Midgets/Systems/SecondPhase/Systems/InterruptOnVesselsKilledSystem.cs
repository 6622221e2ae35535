/*
 * Reacts when KilledVessels is added to a boss-context counter that still has a game object. If
 * the counter has reached 2 and a devastate ability is active, it interrupts every midget boss's
 * conductor, destroys the counter and its game object, and releases the devastate ability. Killing
 * two vessels therefore cancels the devastating cast before
 * DevastatingExplodeOnSuccessfulCastSystem can see it succeed.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.VisualDebugging.Unity;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class InterruptOnVesselsKilledSystem : ReactiveSystem<BossEntity>
  {
    private readonly List<BossEntity> _abilityBuffer = new List<BossEntity>(1);

    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _devastateAbilities;

    public InterruptOnVesselsKilledSystem(GameContext game, BossContext midgetBoss) : base(midgetBoss)
    {
      _bosses = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Material, GameMatcher.Conductor, GameMatcher.Affectable)
      );

      _devastateAbilities = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.DevastateAbility, BossMatcher.ActiveAbility));
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.KilledVessels.Added());

    /// <summary>
    /// Requires a game object because the counter's game object is destroyed when the cast is
    /// interrupted.
    /// </summary>
    protected override bool Filter(BossEntity entity) =>
      entity.hasGameObj;

    protected override void Execute(List<BossEntity> counters)
    {
      foreach (BossEntity counter in counters)
      foreach (BossEntity ability in _devastateAbilities.GetEntities(_abilityBuffer))
      {
        // One kill is not enough; a count of 2 or more triggers the interrupt.
        if (counter.KilledVessels < 2)
          continue;

        InterruptBossCast();
        counter.GameObj.DestroyGameObject();
        counter.Destroy();
        ReleaseActive(ability);
      }
    }

    /// <summary>
    /// Clears the active flag and removes the pending delay, so the ability no longer counts as
    /// running.
    /// </summary>
    private static void ReleaseActive(BossEntity ability)
    {
      ability.isActiveAbility = false;
      ability.RemoveDelay();
    }

    private void InterruptBossCast()
    {
      foreach (GameEntity boss in _bosses)
        boss.Conductor.Interrupt();
    }
  }
}
