/*
 * Steps a mirror's sprite animation between key frames when the linked Monster takes damage. The
 * side the hit lands on picks the direction, and Backward flips it. NextFrame then finds the
 * nearest key frame strictly ahead in that direction. If one exists, the player animates to it and
 * a sound plays. CanBeMoved runs the same search so that highlights can show which directions
 * remain.
 */
using System;
using CodeBase.View.Components.VisualFx;
using Gameplay.Combat.Attacks;
using UnityEngine;
using View.Components.Sounds;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  public class PuzzleMirrorRotator : EnemyDependant
  {
    public int[] KeyFrames = Array.Empty<int>();
    public bool Backward;
    public SpriteFxKeyFramePlayer Player;
    public PlayRandomSound Sound;

    protected override void OnStart()
    {
      base.OnStart();
      Monster.DamageTaken += OnDamageTaken;
    }

    private void OnDamageTaken(TakenDamage dmg)
    {
      // A hit to the right gives +1 and a hit to the left gives -1. A hit exactly level with this
      // object gives 0, for which NextFrame finds nothing.
      int sign = Math.Sign(dmg.WorldPos.x - transform.position.x);
      if (Backward)
      {
        sign *= -1;
      }
      int next = NextFrame(Player.CurrentFrame(), sign);
      if (next != -1)
      {
        Player.PlayTo(next);
        Sound.Play();
      }
    }

    private int NextFrame(int from, int dir)
    {
      int next = -1;
      int minimum  = int.MaxValue;
      for (int i = 0; i < KeyFrames.Length; i++)
      {
        // Signed distance along dir. For example, KeyFrames {0, 5, 10} from frame 5 with dir -1
        // gives 5, 0 and -5, so frame 0 is chosen.
        int length = (dir) * (KeyFrames[i] - from);
        // Because of <=, the later array entry wins among equal distances. The result is -1 when
        // no key frame lies ahead.
        if (length > 0 && length <= minimum)
        {
          minimum = length;
          next = KeyFrames[i];
        }
      }

      return next;
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      Monster.DamageTaken -= OnDamageTaken;
    }

    public bool CanBeMoved(int dir) => NextFrame(Player.CurrentFrame(), dir) != -1;
  }
}
