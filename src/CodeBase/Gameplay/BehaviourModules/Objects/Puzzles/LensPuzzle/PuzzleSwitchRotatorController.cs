/*
 * Wires two gyro buttons to a fixed-angle rotator on Start: the clockwise button calls
 * Rotate(true) and the counter-clockwise one Rotate(false), ignoring the click argument.
 */
using CodeBase.Gameplay.BehaviourModules.Objects.Movers;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Gyro;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.LensPuzzle {
  public class PuzzleSwitchRotatorController : MonoBehaviour {
    public DropletPuzzleGyroButton ButtonClockwise;
    public DropletPuzzleGyroButton ButtonCounterClockwise;
    public FixedAnglesRotator Rotator;

    private void Start() {
      ButtonClockwise.OnClicked += _ => Rotator.Rotate(true);
      ButtonCounterClockwise.OnClicked += _ => Rotator.Rotate(false);
    }
  }
}
