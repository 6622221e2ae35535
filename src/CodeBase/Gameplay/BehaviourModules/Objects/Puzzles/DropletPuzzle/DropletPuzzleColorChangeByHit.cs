/*
 * Lets the player restart an active droplet puzzle cycle by releasing the attack button while the
 * cursor is over Collider2D. The scheduler's color-change and emit events stamp the time, and
 * Update ignores input until Cooldown seconds have passed since the latest stamp. A hit that gets
 * through restarts the listed DOTween animations and then resets the scheduler.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using DG.Tweening;
using Infrastructure.InputService;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleColorChangeByHit : MonoBehaviour {
    public DropletPuzzleScheduler PuzzleScheduler;
    public float Cooldown = 0.3f;
    private float _lastChange;
    public Collider2D Collider2D;
    public List<DOTweenAnimation> AnimationsOnHit;
    private InputService _inputService;
    private Camera _camera;

    [Inject]
    private void Construct(InputService inputService, CameraController cameraController) {
      _camera = cameraController.Camera.GameCamera;
      _inputService = inputService;
      // The cooldown events are hooked only on this branch, when the scheduler is looked up in the
      // parents; a scheduler assigned in the inspector gets no subscription here.
      if (!PuzzleScheduler) {
        PuzzleScheduler = GetComponentInParent<DropletPuzzleScheduler>();
        PuzzleScheduler.OnChangeColor += PutOnCooldown;
        PuzzleScheduler.OnEmit += PutOnCooldown;
      }
    }

    private void PutOnCooldown() => 
      _lastChange = Time.time;


    private void Update() {
      if (CheckCooldown())
        return;

      if (_inputService.GetAttackButtonUp && 
          Collider2D.OverlapPoint(_camera.ScreenToWorldPoint(_inputService.MousePosition)))
        ResetScheduler();
    }

    /// <summary>
    /// Example: with Cooldown 0.3 and a color change at 10.0 s, this returns true until Time.time
    /// passes 10.3. _lastChange starts at 0, so input is also blocked for the first 0.3 s of play.
    /// </summary>
    private bool CheckCooldown() {
      float currentTime = Time.time;
      return _lastChange + Cooldown > currentTime;
    }

    private void ResetScheduler() {
      if (PuzzleScheduler == null || !PuzzleScheduler.IsActivated())
        return;
      
      if (!AnimationsOnHit.IsNullOrEmpty()) 
        foreach (DOTweenAnimation tween in AnimationsOnHit) 
          tween.DORestart();
      
      PuzzleScheduler.ResetState();
    }

    private void OnDestroy() {
      if (PuzzleScheduler) {
        PuzzleScheduler.OnChangeColor -= PutOnCooldown;
        PuzzleScheduler.OnEmit -= PutOnCooldown;
      }
    }
  }
}
