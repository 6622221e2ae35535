/*
 * Reacts to the Unapplied flag being added to effects and marks each linked invulnerability
 * affection finished under the Invulnerable pass.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems
{
  public class UndoInvulnerableStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoInvulnerableStatusEffects(AffectionContext affections, EffectContext effects) : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    /// <summary>
    /// The flag is checked again because it may have been removed between collection and execution,
    /// in which case the effect is skipped.
    /// </summary>
    protected override bool Filter(EffectEntity effect) =>
      effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      foreach (EffectEntity effect in unappliedEffects) 
        foreach (AffectionEntity invulnerableEntity in 
          _affections.GetEntitiesWithEffectLink(effect.EffectId)
            .Where(a => a.isInvulnerable)
            .ToList())
          invulnerableEntity.AsFinished(ProcessingPasses.Invulnerable);
    }
  }
}
