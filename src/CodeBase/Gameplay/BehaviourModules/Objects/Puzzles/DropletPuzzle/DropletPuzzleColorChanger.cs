/*
 * Sends a puzzle color to every swapper, each animating over Time seconds, and keeps the looping
 * audio in step. _current remembers the previous color, so the audio reacts only to changes into
 * or out of None.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleColorChanger : MonoBehaviour {
    public DropletPuzzleColorSwapper[] ColorSwappers = Array.Empty<DropletPuzzleColorSwapper>();
    public float Time = 0.5f;
    public AudioTweener AudioTweener;
    private PuzzleColor _current;
    
    public void ChangeColor(PuzzleColor color) {
      foreach (DropletPuzzleColorSwapper c in ColorSwappers) 
        c.ColorSwap(color, Time);
      
      SwitchAudio(color);
      
      _current = color;
    }

    private void SwitchAudio(PuzzleColor color) {
      if (color == PuzzleColor.None) { 
        AudioTweener.TurnOf();
        return;
      }

      // A change from one color to another, such as Blue to Green, leaves the audio playing
      // untouched.
      if (_current == PuzzleColor.None)
        AudioTweener.TurnOn();
    }
  }
}
