/*
 * Carries a Cancelled flag for a cast event.
 */
namespace Assets.CodeBase.Gameplay.Mechanics.Events {
  public class CastEventArgs {
    public bool Cancelled;
    public CastEventArgs(bool cancelled) => Cancelled = cancelled;
  }
}
