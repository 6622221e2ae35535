/*
 * Stages of a scheduled player, from None (0) to Terminating (5).
 */
namespace View.Components.VisualFx.Schedules
{
  public enum ScheduledPlayerState
  {
    None,
    Delay,
    AfterDelay,
    Playing,
    AfterPlaying,
    Terminating
  }
}
