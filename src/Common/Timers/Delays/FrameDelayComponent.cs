/*
 * Frames left before a delayed action may run; FrameDelaySystem counts it down.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing;

namespace Common.Timers.Delays
{
  [Game, Boss, Attack, Affection, Effect]
  public class FrameDelayComponent : IComponent
  {
    public int Value;
  }
}
