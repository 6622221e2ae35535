/*
 * Mirrors a beam puzzle's on/off state onto another object: after Start subscribes, each state
 * change shows or hides Activatable to match.
 */
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class ActivateOnSolve : MonoBehaviour
    {
        public PuzzleBeamActivated BeamActivated;
        public GameObject Activatable;

        private void Start()
        {
            BeamActivated.OnStateChanged += OnSolveStateChanged;
        }

        private void OnSolveStateChanged(bool state)
        {
            Activatable.SetActive(state);
        }
    }
}
