/*
 * Unique game-context float component; GameEntity gives it DestroyTimer, hasDestroyTimer and
 * AddDestroyTimer.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.DestroyTimer{
  [Game][Unique]
  public class DestroyTimer : IComponent
  {
    public float Value;
  }
}
