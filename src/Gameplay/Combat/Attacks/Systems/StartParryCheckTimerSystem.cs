/*
 * Starts a ParryCheckTimer equal to ParryCheckDuration when CheckingParry is added.
 * ParryCheckTimerSystem then counts the timer down and removes it.
 */
using Entitas;

namespace Gameplay.Combat.Attacks.Systems
{
  public class StartParryCheckTimerSystem : ReactiveSystem<AttackEntity>
  {
    public StartParryCheckTimerSystem(AttackContext attacks) : base(attacks)
    {
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context)
    {
      return context.CreateCollector(AttackMatcher.CheckingParry.Added());
    }

    protected override bool Filter(AttackEntity entity)
    {
      return entity.isCheckingParry && entity.hasParryCheckDuration;
    }

    protected override void Execute(System.Collections.Generic.List<AttackEntity> entities)
    {
      // Entitas Add methods throw if the component already exists, so a timer still running from
      // an earlier check would fail here.
      foreach (AttackEntity entity in entities)
        entity.AddParryCheckTimer(entity.ParryCheckDuration);
    }
  }
}
