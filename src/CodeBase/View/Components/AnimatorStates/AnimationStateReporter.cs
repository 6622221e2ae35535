/*
 * Implements IAnimationConductor with empty bodies, so both state calls are accepted and ignored.
 */
using View.Abstract;

namespace CodeBase.View.Components.AnimatorStates
{
  public class AnimationStateReporter : UnityEngine.MonoBehaviour, IAnimationConductor
  {
    public void SetState(int currentStateHash)
    {
    }

    public void ReportStateExit(int currentStateHash)
    {
    }
  }
}
