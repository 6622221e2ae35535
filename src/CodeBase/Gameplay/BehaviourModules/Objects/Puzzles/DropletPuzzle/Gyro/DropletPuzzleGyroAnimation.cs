/*
 * Plays the gyro sprite sequence from one end to the other, with a matching sound. PlayForward
 * snaps to the first sprite and animates to the last, and PlayBackward does the reverse.
 */
using CodeBase.View.Components.VisualFx;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Gyro
{
  public class DropletPuzzleGyroAnimation : MonoBehaviour
  {
    public SpriteFxKeyFramePlayer GyroAnimation;
    public AudioSource GyroSound;
    
    public void PlayForward()
    {
      GyroAnimation.SpriteRenderer.sprite = GyroAnimation.Sprites[0];
      Play(GyroAnimation.Sprites.Length - 1);
    }

    public void PlayBackward()
    {
      GyroAnimation.SpriteRenderer.sprite = GyroAnimation.Sprites[GyroAnimation.Sprites.Length - 1];
      Play(0);
    }

    private void Play(int to)
    {
      // The caller has just set the opposite end sprite, so this returns early only when the first
      // and last sprites are the same.
      if (GyroAnimation.SpriteRenderer.sprite == GyroAnimation.Sprites[to])
      {
        return;
      }

      PlaySound();
      GyroAnimation.Stop();
      GyroAnimation.PlayTo(to);
    }

    private void PlaySound()
    {
      if (GyroSound.isPlaying)
      {
        // A sound already playing jumps to FullDuration minus its elapsed time, clamped to the
        // clip length. With a 1 s duration at 0.3 s, it restarts at 0.7 s.
        float remaining = GyroAnimation.FullDuration - GyroSound.time;
        GyroSound.time = Mathf.Clamp(remaining, 0f, GyroSound.clip.length);
      }
      else
      {
        GyroSound.time = 0;
      }

      GyroSound.Play();
    }
  }
}
