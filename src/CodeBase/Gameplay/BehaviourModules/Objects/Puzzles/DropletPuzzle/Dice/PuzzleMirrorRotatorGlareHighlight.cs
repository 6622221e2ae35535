/*
 * Each frame, shows the up glare only while the rotator can still step forward, and the down glare
 * only while it can step backward.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  [RequireComponent(typeof(PuzzleMirrorRotator))]
  public class PuzzleMirrorRotatorGlareHighlight : MonoBehaviour
  {
    public PuzzleMirrorRotator Rotator;
    public GameObject GlareUp;
    public GameObject GlareDown;

    /// <summary>
    /// Editor Reset fills Rotator from this object, which RequireComponent guarantees has one.
    /// </summary>
    private void Reset() => Rotator = GetComponent<PuzzleMirrorRotator>();

    private void Update()
    {
      GlareUp.SetActive(Rotator.CanBeMoved(+1));
      GlareDown.SetActive(Rotator.CanBeMoved(-1));
    }
  }
}
