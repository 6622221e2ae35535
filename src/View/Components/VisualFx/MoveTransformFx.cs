/*
 * Tweens TransformToMove with LeanTween by Distance along Direction over Time seconds, then runs
 * the callback. The positional overloads move this object first, and stopping cancels any running
 * tween.
 */
using System;
using UnityEngine;

namespace View.Components.VisualFx
{
    public class MoveTransformFx : VisualFx
    {
        public Transform TransformToMove;
        public Vector3 Direction;
        public float Time;
        public float Distance;
        public LeanTweenType EaseType = LeanTweenType.linear;
        LTDescr _movement;

        public override bool IsPlayedOnAwake => false;

        public override void PlayWithChildren(Action afterPlayed = null)
        {
            Play(afterPlayed);
        }

        public override void PlayWithChildren(Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            Play(at, isWorldPos, afterPlayed);
        }

        public override void Play(Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(position, isWorldPos);
            Play(afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            // The sign of this object's world x scale mirrors the move: Direction (1,0,0),
            // Distance 2 and lossyScale.x -1 end 2 units to the left. An x scale of 0 gives no
            // movement.
            var endPos = TransformToMove.position + Direction.normalized * Distance * Math.Sign(transform.lossyScale.x);
            _movement = LeanTween.move(TransformToMove.gameObject, endPos, Time).setEase(EaseType).setOnComplete(() => {
                _movement = null;
                afterPlayed?.Invoke();
            });
        }

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            if (_movement != null)
                LeanTween.cancel(_movement.id);
        }
    }
}
