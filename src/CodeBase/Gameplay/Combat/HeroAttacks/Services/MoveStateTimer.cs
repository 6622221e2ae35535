/*
 * Times a move. Each Tick adds ITime's delta to Duration, and once Duration reaches
 * NeededDuration, IsExpired stays true until the next WindUp or Reset. If the payload asked for a
 * hint, the hint plays once when the remaining time falls to TimingHintOffset. Example:
 * NeededDuration 0.6 and offset 0.2 play the hint once Duration reaches 0.4.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Gameplay.Combat.HeroAttacks.States;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
  public class MoveStateTimer
  {
    private readonly ITime _time;
    private readonly ITimingHintService _timingHintService;
    private bool _hintPlayed;
    private bool _playTimingHint;
    public float Duration { get; set; }
    public float NeededDuration { get; set; }
    public bool IsExpired { get; private set; }
    public float TimingHintOffset { get; set; }

    public MoveStateTimer(ITime time, ITimingHintService timingHintService)
    {
      _time = time;
      _timingHintService = timingHintService;
    }

    private void WindUp(float duration)
    {
      NeededDuration = duration;
      Duration = 0;
      IsExpired = false;
      // Clearing the hint service also clears any earlier cancellation.
      _timingHintService.Reset();
    }

    public void WindUp(float duration, MovePayload payload)
    {
      _playTimingHint = payload.TimingHintInTheEnd;
      TimingHintOffset = payload.TimingHintOffset;
      WindUp(duration);
    }

    public void Tick()
    {
      Duration += _time.DeltaTime;

      if (Duration >= NeededDuration)
      {
        IsExpired = true;
      }

      // _hintPlayed is cleared only by Reset, not by WindUp.
      if (_playTimingHint && !_hintPlayed && NeededDuration - Duration <= TimingHintOffset)
      {
        _timingHintService.Reset();
        _timingHintService.PlayTimingHint();
        _hintPlayed = true;
      }
    }

    public void Reset()
    {
      Duration = 0;
      _hintPlayed = false;
      IsExpired = false;
    }
  }
}
