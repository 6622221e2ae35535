/*
 * Moves the object horizontally between the x positions of Positions, one stop at a time. Moves
 * come from raising the shield while the cursor is over Collider2D, or from MoveHorizontally calls
 * such as those made by PuzzleMoveByAttack. Each move finds the nearest stop in the requested
 * direction, restarts the LeanTween move and plays the move sound. _nextPoint holds the pending
 * target, so repeated requests in the same direction chain past it.
 */
using System;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.MainCamera;
using Infrastructure.InputService;
using UnityEngine;
using View.Controllers.HoldingSkills;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleMover : ControllerBase {
    public Transform[] Positions = Array.Empty<Transform>();
    public Collider2D Collider2D;
    public float Speed = 1;
    public LeanTweenType EaseType = LeanTweenType.linear;
    private LTDescr _anim;
    private GearController _gear;
    private InputService _inputService;
    private CameraController _cameras;
    private float? _nextPoint;
    private AudioSource _moveAudioSource;

    [Inject]
    private void Construct(InputService inputService, GearController gear, CameraController cameras) {
      _cameras = cameras;
      _inputService = inputService;
      _gear = gear;
      _gear.Offhand.HoldingSkill.StateChanged += ShieldRaised;
      _moveAudioSource = GetComponent<AudioSource>();
    }

    private void ShieldRaised(HoldingSkillState state) {
      if (state != HoldingSkillState.BeginHold)
        return;

      Vector2 cursorWorldPosition = CursorWorldPosition();
      if (OutsideCollider(cursorWorldPosition))
        return;

      // Example: with the object at x 5 and the cursor at x 3 the value is +2, so the object moves
      // toward larger x, away from the cursor.
      float differenceWithPlayer = transform.position.x - cursorWorldPosition.x;
      MoveHorizontally(differenceWithPlayer);
    }

    public void MoveHorizontally(float directionX) {
      float currentX = transform.position.x;
      float x = currentX;
      // If a move is still heading the same way as the new request, the search starts from its
      // target instead of the current x. With stops at 0, 2 and 4, an object at x 0.5 heading to 2
      // that gets another rightward request goes on to 4.
      if (_nextPoint.HasValue && Math.Abs(Mathf.Sign(_nextPoint.Value - currentX) - Mathf.Sign(directionX)) < float.Epsilon)
        x = _nextPoint.Value;

      MoveFromPoint(directionX, x);
    }

    private void MoveFromPoint(float nextMoveDirection, float pointForSearch) {
      int index = FindNextPointX(nextMoveDirection, pointForSearch);
      if (index != -1) {
        CancelAnimation();
        StartMoving(Positions[index].position.x);
        _nextPoint = Positions[index].position.x;
        _moveAudioSource.Play();
      }
    }

    /// <summary>
    /// ClosestPoint returns the point itself when it lies inside the collider, so any nonzero
    /// distance means the cursor is outside.
    /// </summary>
    private bool OutsideCollider(Vector2 point) => 
      (Collider2D.ClosestPoint(point) - point).sqrMagnitude > float.Epsilon;

    private void StartMoving(float toX) {
      float direction = Mathf.Abs(transform.position.x - toX);
      if (direction < float.Epsilon)
        return;

      _anim = LeanTween.moveX(gameObject, toX, direction / Speed)
        .setEase(EaseType)
        .setOnComplete(_ => {
          _anim = null;
          _nextPoint = null;
        });
    }

    /// <summary>
    /// Returns the index of the closest stop strictly ahead in direction dir, or -1 if there is
    /// none; maxDistance holds the smallest distance found so far.
    /// </summary>
    private int FindNextPointX(float dir, float x) {
      int index = -1;
      float maxDistance = float.MaxValue;
      for (int i = 0; i < Positions.Length; i++) {
        float t = dir * (Positions[i].position.x - x);
        if (t < float.Epsilon || t > maxDistance)
          continue;
        
        maxDistance = t;
        index = i;
      }

      return index;
    }

    private Vector2 CursorWorldPosition() =>
      _cameras.Camera.GameCamera.ScreenToWorldPoint(
          new Vector3(_inputService.MousePosition.x, _inputService.MousePosition.y, 1));

    private void CancelAnimation() {
      if (_anim != null) {
        LeanTween.cancel(gameObject, _anim.id);
        _anim = null;
        // The sound stops only when a move was running, and MoveFromPoint plays it again right
        // after.
        _moveAudioSource.Stop();
      }
      _nextPoint = null;
    }

    public override void CleanUp() {
      base.CleanUp();
      _gear.Offhand.HoldingSkill.StateChanged -= ShieldRaised;
    }
  }
}
