/*
 * Runs the puzzle's repeating cycle on delays. Each cycle raises OnChangeColor at once, raises
 * OnEmit one second later and starts the next cycle after FullPeriod. With the default 3.3 s,
 * color changes fall at 0, 3.3 and 6.6 s and emits at 1, 4.3 and 7.6 s. Deactivate destroys both
 * pending delays, and ResetState restarts the cycle at once with a color change.
 */
using System;
using CodeBase.Common;
using UnityEngine;
using Delay = Common.Delay;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleScheduler : MonoBehaviour {
    private const float EmmitDelay = 1f;
    public float FullPeriod = 3.3f;
    private DelayToken _delayedFull;
    private DelayToken _delayedEmit;
    public Action OnChangeColor;
    public Action OnEmit;
    private bool _activated;

    public void Activate() {
      _activated = true;
      AfterPeriod();
    }

    public void Deactivate() {
      _activated = false;
      _delayedEmit.SafeDestroy();
      _delayedEmit = null;
      _delayedFull.SafeDestroy();
      _delayedFull = null;
    }

    public bool EmmitState() => 
      !_delayedEmit.IsFinished();

    public bool IsActivated() => 
      _activated;

    private void StartDelay() => 
      _delayedFull = Delay.For(FullPeriod, AfterPeriod);

    private void Emit() {
      _delayedEmit = null;
      OnEmit?.Invoke();
    }

    private void StartDelayForEmit() => 
      _delayedEmit = Delay.For(EmmitDelay, Emit);

    private void ChangeColor() => 
      OnChangeColor?.Invoke();

    public void AfterPeriod() {
      StartDelay();
      StartDelayForEmit();
      ChangeColor();
    }

    public void ResetState() {
      Deactivate();
      Activate();
    }

    private void OnDestroy() {
      Deactivate();
    }
  }
}
