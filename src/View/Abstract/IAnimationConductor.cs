/*
 * Receives animator state changes as integer state hashes, on set and on exit.
 */
namespace View.Abstract
{
  public interface IAnimationConductor
  {
    void SetState(int currentStateHash);
    void ReportStateExit(int currentStateHash);
  }
}
