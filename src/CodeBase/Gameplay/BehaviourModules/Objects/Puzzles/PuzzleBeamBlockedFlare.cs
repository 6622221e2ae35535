/*
 * Shows the flare where the beam consumer reports a block, for that frame only. LateUpdate shows
 * Activatable only if Place ran since the last LateUpdate, then clears the flag, so the flare
 * hides one frame after blocking stops.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles {
  public class PuzzleBeamBlockedFlare : MonoBehaviour {
    public DropletPuzzle.Beam.DropletPuzzlePuzzleBeamConsumer Consumer;
    private bool _blockedThisFrame;
    public GameObject Activatable;

    private void Awake() => 
      Consumer.OnBlocked += Place;

    public void Place(Vector3 pos) {
      _blockedThisFrame = true;
      transform.position = pos;
    }

    private void LateUpdate() {
      Activatable.SetActive(_blockedThisFrame);
      _blockedThisFrame = false;
    }
    
    private void OnDestroy() => 
      Consumer.OnBlocked -= Place;
  }
}
