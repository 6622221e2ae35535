/*
 * Finishes parry-hint affections whose effect has just been unapplied. They are looked up by the
 * effect's id and narrowed to those flagged ParryHint. Once they carry ProcessingFinished,
 * AddParryHintStateSystem sees them leave its group.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoParryHintStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoParryHintStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      // Iterates a ToList snapshot, so the loop does not walk the lookup's live set while
      // affections are being finished.
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity parryHintEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isParryHint)
            .ToList())
          parryHintEntity.AsFinished(ProcessingPasses.ParryHint);
    }
  }
}
