/*
 * When an effect becomes Unapplied, every affection linked to its EffectId that carries a stat
 * change is passed to AsFinished.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class UndoStatChangingStatusEffects : ReactiveSystem<EffectEntity>
  {
    private readonly AffectionContext _affections;

    public UndoStatChangingStatusEffects(AffectionContext affections, EffectContext effects)
      : base(effects) =>
      _affections = affections;

    protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
      context.CreateCollector(EffectMatcher.Unapplied.Added());

    protected override bool Filter(EffectEntity effect) => effect.isUnapplied;

    protected override void Execute(List<EffectEntity> unappliedEffects)
    {
      foreach (EffectEntity unappliedEffect in unappliedEffects)
      {
        // The matches are copied into a list first, so the index set is not enumerated while
        // AsFinished changes those entities.
        foreach (AffectionEntity statAffection in _affections
          .GetEntitiesWithEffectLink(unappliedEffect.EffectId)
          .Where(a => a.hasStatChanged)
          .ToList())
          statAffection.AsFinished();
      }
    }
  }
}
