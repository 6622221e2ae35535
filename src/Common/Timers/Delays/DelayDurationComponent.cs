/*
 * Unique game-context float component, exposed on GameEntity as DelayDuration with add, replace,
 * remove.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Delays
{
  [Game, Unique]
  public class DelayDurationComponent : IComponent
  {
    public float Value;
  }
}
