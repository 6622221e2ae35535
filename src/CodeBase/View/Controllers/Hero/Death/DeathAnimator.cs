/*
 * Wraps a death Animator whose Event1–3 and Finished methods only relay to the matching optional
 * callbacks. Finish just sets the Finish trigger. Interrupt sets the Interrupted trigger, reports
 * completion at once and destroys the object. Override swaps the runtime controller so one prefab
 * can play different clips.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Controllers.Hero.Death
{
  public class DeathAnimator : MonoBehaviour
  {
    public Animator Animator;
    public Canvas CurtainCanvas;
    public Action OnFinished;
    public Action OnEvent1;
    public Action OnEvent2;
    public Action OnEvent3;

    readonly int _interruptedHash = Animator.StringToHash("Interrupted");
    readonly int _finishHash = Animator.StringToHash("Finish");

    public void Finished()
    {
      OnFinished?.Invoke();
    }

    public void Event1()
    {
      OnEvent1?.Invoke();
    }

    public void Event2()
    {
      OnEvent2?.Invoke();
    }

    public void Event3()
    {
      OnEvent3?.Invoke();
    }

    /// <summary>
    /// OnFinished runs before the GameObject is destroyed, so listeners still get a completion
    /// report when the animation is cut short.
    /// </summary>
    public void Interrupt()
    {
      Animator.SetTrigger(_interruptedHash);
      OnFinished?.Invoke();
      Finalized();
    }

    public void Finish() => Animator.SetTrigger(_finishHash);

    public void Finalized() => Destroy(gameObject);

    public void Override(AnimatorOverrideController with)
    {
      Animator.runtimeAnimatorController = with;
    }
  }
}
