/*
 * Ends immortality affections when their source effect is unapplied. Each affection linked to the
 * effect's id that has the Immortality flag is marked finished for the Immortality pass.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoImmortalStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoImmortalStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      // Several effects unapplied in the same frame arrive together in this list; an effect with
      // no linked immortality affection does nothing.
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity immortalEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isImmortality)
            .ToList())
          immortalEntity.AsFinished(ProcessingPasses.Immortality);
    }
  }
}
