/*
 * Applies or lifts a stun on non-hero entities that have an Affectable when their Stunned flag
 * changes. A stun interrupts the affectable and turns on the disabled animation, and an unstun
 * turns that animation off.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class StunEnemySystem : ReactiveSystem<GameEntity>
  {
    public StunEnemySystem(GameContext game) : base(game) { }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
      context.CreateCollector(GameMatcher.Stunned.AddedOrRemoved());

    protected override bool Filter(GameEntity entity) => !entity.isHero && entity.hasAffectable;

    protected override void Execute(List<GameEntity> entities)
    {
      foreach (GameEntity enemy in entities)
      {
        // The current flag decides the outcome, so an entity stunned and then unstunned within one
        // batch is simply treated as unstunned.
        if (!enemy.isStunned)
        {
          enemy.Appearance.SetDisabledAnimation(false);
          continue;
        }

        enemy.Affectable.Interrupt();
        enemy.Appearance.SetDisabledAnimation(true);
      }
    }
  }
}
