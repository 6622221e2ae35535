/*
 * Drives the lock Animator of the gold window: Lock fires a trigger, Unlock jumps straight to the
 * normal state, and Finish raises Finished for listeners.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Controllers.Items.FillWithGold
{
  public class LockAnimate : MonoBehaviour
  {
    private static readonly int LockTrigger = Animator.StringToHash("LockTrigger");
    private static readonly int NormalPlace = Animator.StringToHash("NormalPlace");
    private static readonly int LockedState = Animator.StringToHash("LockedState");
    
    public Animator Animator;
    public bool Locked;

    public event Action Finished;

    /// <summary>
    /// Each time the object is enabled, the inspector Locked flag is pushed into the Animator.
    /// </summary>
    private void OnEnable() => 
      Animator.SetBool(LockedState, Locked);

    public void Lock() => 
      Animator.SetTrigger(LockTrigger);

    public void Unlock() => 
      Animator.Play(NormalPlace);

    public void Finish() => 
      Finished?.Invoke();
  }
}
