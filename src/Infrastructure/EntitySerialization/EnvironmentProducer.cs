using System;

namespace Gameplay.EffectProcessing
{
  /// <summary>
  /// The producer of effects and attacks that come from the level itself (traps, bombs, zones)
  /// rather than from someone. It has no game entity; saves refer to it by its fixed Id, and
  /// nothing done to it changes anything.
  /// </summary>
  public class EnvironmentProducer : EmptyTarget
  {
    private static EnvironmentProducer _instance;
    public new static EnvironmentProducer Instance => _instance ?? (_instance = new EnvironmentProducer());

    private EnvironmentProducer() : base(new Guid("e7e7e7e7-0000-0000-0000-000000000001"), "Environment")
    {
    }

    /// <summary>
    /// Reading Instance creates the producer; callers use this where it must exist before saved
    /// effects refer to it.
    /// </summary>
    public void EnsureExists()
    {
    }
  }
}
