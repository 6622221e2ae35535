/*
 * Counts how many other PuzzleBeamActivated components on this object and its children activate
 * during a frame. Once the count reaches BeamsToSolve, this component activates itself. LateUpdate
 * resets the count, so all the required beams have to hit within the same frame.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class PuzzleGroupBeamSolveChecker : PuzzleBeamActivated
  {
    public int BeamsToSolve = 1;
    private int _currentBeams;
    private PuzzleBeamActivated[] _activatedByBeam = new PuzzleBeamActivated[] { };

    private void Awake()
    {
      // The result includes this component as well, which is why both loops skip it.
      _activatedByBeam = GetComponentsInChildren<PuzzleBeamActivated>();
      
      foreach (PuzzleBeamActivated activator in _activatedByBeam)
      {
        if (activator != this)
          activator.OnBeamActivated.AddListener(Increment);
      }
    }
    
    protected override void NotifyActivatedEvent()
    {
      base.NotifyActivatedEvent();
      Debug.Log("Solved");
    }

    protected override void LateUpdate()
    {
      base.LateUpdate();
      // Runs after the base LateUpdate has processed this frame's state.
      _currentBeams = 0;
    }

    private void Increment()
    {
      _currentBeams += 1;

      if (_currentBeams >= BeamsToSolve)
        NotifyActivatedEvent();
    }

    private void OnDestroy()
    {
      foreach (PuzzleBeamActivated activator in _activatedByBeam)
      {
        if (activator != this)
          activator.OnBeamActivated.RemoveListener(Increment);
      }
    }
  }
}
