/*
 * Tracks whether a move animation was interrupted. Interrupt sets the flag and fades the sprite to
 * transparent over InterruptFadeTime with LeanTween. Reinitialize clears the flag and restores
 * full opacity for reuse. Both skip the sprite work when no SpriteRenderer is set.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using CodeBase.Infrastructure.Injection.Pooling;
using UnityEngine;

namespace CodeBase.Gameplay.WeaponMoveSets.Animation
{
  public class MoveConductor : ControllerBase, IReinitializable
  {
    private readonly int _interruptedHash = Animator.StringToHash("Interrupted");
    public float InterruptFadeTime = 0.2f;

    private bool _interrupted;

    public Animator Animator;
    public SpriteRenderer SpriteRenderer;

    public bool Interrupted => _interrupted;

    public void Interrupt()
    {
      _interrupted = true;
      if (SpriteRenderer)
        LeanTween.alpha(SpriteRenderer.gameObject, 0f, InterruptFadeTime);
    }

    public void Reinitialize()
    {
      _interrupted = false;
      if (SpriteRenderer) 
        SpriteRenderer.Alpha(1f);
    }
  }
}
