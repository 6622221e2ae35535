/*
 * Fires an Animator trigger repeatedly, waiting Interval.Value() between firings and hashing the
 * trigger name once in Awake.
 */
using UnityEngine;

namespace CodeBase.View.Components.Animation
{
  public class AnimateInRandomIntervals : MonoBehaviour
  {
    public global::Common.FloatValue Interval;
    public Animator Animator;
    public string TriggerName;

    private int _triggerHash;
    private float _currentTimer;

    private void Awake()
    {
      _triggerHash = Animator.StringToHash(TriggerName);
      _currentTimer = Interval.Value();
    }

    private void Update()
    {
      _currentTimer -= Time.deltaTime;
      if (_currentTimer <= 0f)
      {
        Animator.SetTrigger(_triggerHash);
        // The timer is reset rather than added to, so any overshoot within the frame is dropped.
        _currentTimer = Interval.Value();
      }
    }
  }
}
