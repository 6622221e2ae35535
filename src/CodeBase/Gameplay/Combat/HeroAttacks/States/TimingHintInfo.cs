/*
 * Immutable pair telling a move state whether a timing hint is wanted and how far it is offset.
 */
using Assets.Plugins.States;
using CodeBase.Gameplay.Combat.HeroAttacks.States.Abstract;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
  public struct TimingHintInfo
  {
    public bool IsNeeded { get; }
    public float TimeOffset { get; }

    public TimingHintInfo(bool isNeeded, float timeOffset)
    {
      IsNeeded = isNeeded;
      TimeOffset = timeOffset;
    }

    public static TimingHintInfo NeededWithOffset(float offset) => new TimingHintInfo(true, offset);
    /// <summary>
    /// Not needed always carries a zero offset.
    /// </summary>
    public static TimingHintInfo NotNeeded() => new TimingHintInfo(false, 0);
  }
}
