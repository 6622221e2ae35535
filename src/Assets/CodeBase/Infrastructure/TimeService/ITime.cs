/*
 * Current time plus per-frame and fixed-step deltas behind one abstraction.
 */
namespace Assets.CodeBase.Infrastructure.TimeService
{
  public interface ITime
  {
    float Current { get; }
    float DeltaTime { get; }
    float FixedDeltaTime { get; }
  }
}
