/*
 * Grades one cube by the droplets it catches. A droplet of the cube's own color upgrades it, any
 * other color downgrades it, and uncolored droplets are ignored without raising OnGradeChanged.
 * The grade itself is kept by the DropletPuzzleCubeGrade on the same object.
 */
using System;
using UnityEngine;
using View.Controllers;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleCube : MonoBehaviour {
    public PuzzleColor PuzzleColor;
    private DropletPuzzleCubeGrade _cubeGrader;
    public Action<int> OnGradeChanged;

    public int CurrentGrade => _cubeGrader.CurrentGrade;

    private void Awake() => 
      _cubeGrader = GetComponent<DropletPuzzleCubeGrade>();

    public void OnDropletCaught(DropletPuzzleDroplet droplet) {
      if (droplet.PuzzleColor == PuzzleColor.None)
        return;

      if (droplet.PuzzleColor == PuzzleColor)
        _cubeGrader.Upgrade();
      else
        _cubeGrader.Downgrade();
      
      OnGradeChanged?.Invoke(_cubeGrader.CurrentGrade);
    }

    public void ResetCubeGrade() => 
      _cubeGrader.Reset();
  }
}
