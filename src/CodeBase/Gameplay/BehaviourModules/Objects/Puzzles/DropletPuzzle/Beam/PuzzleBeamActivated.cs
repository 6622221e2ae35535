/*
 * Base for beam receivers. It turns per-frame beam hits into on/off state changes and an
 * activation event. The beam trace calls NotifyActivatedEvent during the frame. LateUpdate then
 * compares this frame with the last one, raises OnStateChanged(false) when the hits stop, and
 * resets the flags. Solved exposes the fired flag so the state can be saved and restored.
 */
using System;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  using UnityEngine;

  public class PuzzleBeamActivated : MonoBehaviour, ISolvable
  {
    public UnityEvent OnBeamActivated;
    public Action<bool> OnStateChanged;
    
    [FormerlySerializedAs("FiredOnce")] public bool FireOnce;
    private bool _fired;
    protected bool activatedThisFrame;
    protected bool activatedLastFrame;

    public bool Solved
    {
      get => _fired;
      set => _fired = value;
    }

    protected virtual void NotifyActivatedEvent()
    {
      activatedThisFrame = true;

      if (!activatedLastFrame) 
        OnStateChanged?.Invoke(true);
      
      // With FireOnce, OnBeamActivated is raised only on the first hit. Without it, the event is
      // raised on every hit, which means every frame the beam reaches here.
      if (_fired && FireOnce)
        return;
      
      OnBeamActivated?.Invoke();
      
      _fired = true;
    }

    protected virtual void LateUpdate()
    {
      if (activatedLastFrame && !activatedThisFrame)
        OnStateChanged?.Invoke(false);

      activatedLastFrame = activatedThisFrame;
      activatedThisFrame = false;
    }
  }
}
