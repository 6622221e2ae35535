/*
 * Ends silence when its source effect is unapplied, by marking every silence affection linked to
 * the effect id finished under the Silence pass.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoSilenceStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoSilenceStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    /// <summary>
    /// The trigger fires only when the flag is added, so an effect that keeps Unapplied is not
    /// collected again and each unapply is handled once.
    /// </summary>
    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity silenceEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isSilence)
            .ToList())
          silenceEntity.AsFinished(ProcessingPasses.Silence);
    }
  }
}
