/*
 * Each frame, turns on the up glare only while the vertical mover can move by +1, and the down
 * glare only while it can move by -1.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle
{
  [RequireComponent(typeof(DropletPuzzleMoverVertical))]
  public class PuzzleMoverVerticalGlareHighlight : MonoBehaviour
  {
    public GameObject GlareUp;
    public GameObject GlareDown;
    public DropletPuzzleMoverVertical Mover;

    /// <summary>
    /// Editor Reset fills Mover from this object, which RequireComponent guarantees has one.
    /// </summary>
    private void Reset() => Mover = GetComponent<DropletPuzzleMoverVertical>();

    private void Update()
    {
      GlareUp.SetActive(Mover.CanBeMoved(+1));
      GlareDown.SetActive(Mover.CanBeMoved(-1));
    }
  }
}
