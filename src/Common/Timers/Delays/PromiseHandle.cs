/*
 * Carries a pending promise on entities of the five contexts named on it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing;
using RSG;

namespace Common.Timers.Delays
{
  [Game, Boss, Attack, Affection, Effect]
  public class PromiseHandle : IComponent
  {
    public IPendingPromise Value;
  }
}
