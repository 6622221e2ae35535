/*
 * Unique component storing an Action delegate reference, reached through GameEntity.DelayedAction.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Delays
{
  [Game, Unique]
  public class DelayedAction : IComponent
  {
    public Action Value;
  }
}
