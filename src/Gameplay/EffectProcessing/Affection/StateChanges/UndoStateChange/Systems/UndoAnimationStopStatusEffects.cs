/*
 * Reacts to effects gaining the Unapplied flag by marking every animation-stop affection linked to
 * that effect finished under the AnimationStop pass.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoAnimationStopStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoAnimationStopStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      // The link lookup is copied with ToList first, so the loop walks a snapshot instead of the
      // lookup's own set while entities are being finished.
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity stunEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isAnimationStop)
            .ToList())
          stunEntity.AsFinished(ProcessingPasses.AnimationStop);
    }
  }
}
