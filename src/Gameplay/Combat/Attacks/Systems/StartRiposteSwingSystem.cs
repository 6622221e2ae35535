/*
 * Reacts when RiposteSwing is added to an attack that has a producer, a target and a Ripostable.
 * For each such attack it stops the producer's simple attacks and records one unit of progress
 * toward the Riposte70 achievement. It then plays the Ripostable's being-riposted animation.
 */
using Assets.CodeBase.Gameplay.Combat.RollingImpact;
using Assets.CodeBase.Infrastructure.Services;
using Assets.CodeBase.Sound.SfxDirector;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using Entitas;
using UnityEngine;

namespace Gameplay.Combat.Attacks.Systems
{
  public class StartRiposteSwingSystem : ReactiveSystem<AttackEntity>
  {
    public StartRiposteSwingSystem(AttackContext attackContext) : base(attackContext)
    {
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.RiposteSwing.Added());

    /// <summary>
    /// Target is not used in Execute, but an attack without one is still skipped.
    /// </summary>
    protected override bool Filter(AttackEntity attack) =>
      attack.isRiposteSwing && attack.hasProducer && attack.hasTarget && attack.hasRipostable;

    protected override void Execute(System.Collections.Generic.List<AttackEntity> attacks)
    {
      foreach (AttackEntity attack in attacks)
      {
        attack.Producer.StopSimpleAttacks();
        CreateEntity.AsAchievementUpdate(AchievementTypeId.Riposte70, 1);
        attack.Ripostable.AnimateBeingRiposted();
      }
    }
  }
}
