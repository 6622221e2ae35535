/*
 * Mirrors a campfire's state in an animator. Each StateChanged event plays the animator state that
 * matches Campfire.ActiveState. Any state other than Extinguished or Enkindled maps to Strong. The
 * handler is added in Start and removed in OnDestroy.
 */
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
  public class CampfireLight : MonoBehaviour
  {
    public Campfire Campfire;
    /// <summary>
    /// The hashes are computed once and must match the animator state names exactly.
    /// </summary>
    static readonly int EnkindledState = Animator.StringToHash("Enkindled");
    static readonly int StrongState = Animator.StringToHash("Strong");
    static readonly int Extinguished = Animator.StringToHash("Extinguished");

    private Animator _animator;

    private void Start()
    {
      Campfire.StateChanged += StateChanged;
      _animator = GetComponent<Animator>();
    }
    private void StateChanged()
    {
      _animator.Play(AnimatorState());
    }

    private int AnimatorState()
    {
      switch (Campfire.ActiveState)
      {
        case Campfire.FireState.Extinguished:
          return Extinguished;
        case Campfire.FireState.Enkindled:
          return EnkindledState;
        default:
          return StrongState;
      }
    }

    private void OnDestroy()
      => Campfire.StateChanged -= StateChanged;
  }
}
