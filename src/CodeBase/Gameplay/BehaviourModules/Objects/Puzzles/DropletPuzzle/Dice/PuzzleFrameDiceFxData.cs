/*
 * Inspector settings for one frame edge's beam-hit effect. They hold the obstacle that reports
 * hits, the material and sprite to show, the radius, the inactive and activated edge and glow
 * values, and the fade-in and fade-out times in seconds.
 */
using Assets.CodeBase.View.Components;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  public class PuzzleFrameDiceFxData : MonoBehaviour
  {
    public PuzzleTriangleObstacle PuzzleTriangleObstacle;
    public Material SelectedMaterial;
    public Sprite SelectedEdge;
    public float Radius = 0.1f;
    public float InactiveEdge = 6;
    public float ActivatedEdge = 0.5f;
    public float ActivatedGlowColorPosition = 0.8f;
    public float ActivateTime = 0.3f;
    public float DeactivateTime = 0.1f;
  }
}
