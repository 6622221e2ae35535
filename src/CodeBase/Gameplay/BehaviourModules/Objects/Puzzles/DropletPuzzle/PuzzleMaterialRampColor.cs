/*
 * Maps each puzzle color to a fixed ramp offset for the MaterialWithRamp setters: Yellow 0, Green
 * 0.25, Blue 0.5, and None or any other value 1. SetRampColors passes the offsets of both colors,
 * which the swapper then blends by phase.
 */
using CodeBase.View.Fx;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class PuzzleMaterialRampColor : MaterialWithRamp {
    public static float RampOffset(PuzzleColor puzzleColor) {
      switch (puzzleColor) {
        case PuzzleColor.Yellow:
          return 0f;
        case PuzzleColor.Green:
          return .25f;
        case PuzzleColor.Blue:
          return .5f;
        case PuzzleColor.None:
        default:
          return 1f;
      }
    }
    
    public void SetRampColor(PuzzleColor puzzleColor, Material material) => 
      SetRampOffset(RampOffset(puzzleColor), material);

    public void SetRampColors(PuzzleColor colorFrom, PuzzleColor colorTo, Material material) => 
      SetRampOffsets(RampOffset(colorFrom), RampOffset(colorTo), material);
  }
}
