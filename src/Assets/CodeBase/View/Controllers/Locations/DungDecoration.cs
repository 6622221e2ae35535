/*
 * Animates a dungeon decoration with sprite frames. If AnimationCD is zero or less, the frames
 * loop continuously from game time. Otherwise the full sequence plays once at random intervals,
 * gated by Chance.
 */
using System.Collections;
using Assets.CodeBase.Common;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class DungDecoration : ControllerBase
  {
    public Sprite[] IdleSprites;
    public int IdleFPS;
    public float AnimationCD;
    private float _lastAnimTime;
    public float ChangeToAppear = -1;
    public float Chance = -1;

    public SpriteRenderer SpriteRenderer { get; private set; }

    protected override void OnAwake()
    {
      base.OnAwake();
      SpriteRenderer = GetComponent<SpriteRenderer>();
    }
    public override void Update()
    {
      PlayIdleIfExists();
      PlayChanceAnimation();
    }
    /// <summary>
    /// This hook does nothing here. DecorHotSpot calls it on the decoration it shows.
    /// </summary>
    public virtual void Reset() { }
    private void PlayIdleIfExists()
    {
      if (IdleSprites == null || IdleSprites.Length == 0 || AnimationCD > 0) return;

      // Frames come from global time, not a counter. For example, at 2.5 s and 8 FPS the frame is
      // 20, which with 4 sprites wraps to frame 0.
      int frame = (int)(Game.Time.Current * IdleFPS);
      frame %= IdleSprites.Length;
      SpriteRenderer.sprite = IdleSprites[frame];
    }
    private void PlayChanceAnimation()
    {
      if (AnimationCD == 0)
        return;

      // The wait is the cooldown plus a random 0.8 to 1.2 times the cooldown. With a cooldown of
      // 5, that is 9 to 11 seconds since the last play. The random part is rerolled every frame.
      if (Game.Time.Current - _lastAnimTime >= AnimationCD + (Random.Range(AnimationCD - (AnimationCD * 0.2f), AnimationCD + (AnimationCD * 0.2f))))
      {
        // The Chance roll is repeated every frame once the wait has passed. The timer restarts
        // only on success.
        if (Random.Range(0f, 1f) < Chance)
        {
          StartCoroutine(PlayAnimationOnce());
          _lastAnimTime = Game.Time.Current;
        }
      }
    }
    private IEnumerator PlayAnimationOnce()
    {
      for (int i = 0; i < IdleSprites.Length; i++)
      {
        SpriteRenderer.sprite = IdleSprites[i];
        yield return new WaitForSeconds(1f / IdleFPS);
      }
    }
  }
}
