/*
 * When an effect gains Unapplied, finds its effect-immune affections through the effect link and
 * marks each one finished for the EffectImmune pass. An affection that carries ProcessingFinished
 * leaves AddEffectImmunityStateSystem's group, and that system then recounts its target.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoEffectImmuneStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoEffectImmuneStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      // Only affections of this kind are touched; other affections linked to the same effect are
      // left to their own undo systems.
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity immuneEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isEffectImmune)
            .ToList())
          immuneEntity.AsFinished(ProcessingPasses.EffectImmune);
    }
  }
}
