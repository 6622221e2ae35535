/*
 * Registers one reactive undo system per status kind, listed in the same order as
 * StateChangeFeature's setters. Each one finishes its own kind of affection when an effect gains
 * Unapplied.
 */
using Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange
{
  public class UndoStateEffectsFeature : Feature
  {
    public UndoStateEffectsFeature(ISystemFactory systems)
    {
      Add(systems.Create<UndoStunStatusEffects>());
      Add(systems.Create<UndoAnimationStopStatusEffects>());
      Add(systems.Create<UndoSilenceStatusEffects>());
      Add(systems.Create<UndoInvulnerableStatusEffects>());
      Add(systems.Create<UndoEffectImmuneStatusEffects>());
      Add(systems.Create<UndoImmortalStatusEffects>());
      Add(systems.Create<UndoParryHintStatusEffects>());
    }
  }
}
