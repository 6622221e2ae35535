/*
 * Inspector data that pairs a frame sprite with an angle.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  public class PuzzleMirrorFrameData : MonoBehaviour
  {
    public Sprite Frame;
    public float Angle;
  }
}
