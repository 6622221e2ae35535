/*
 * After StartDelay, eases the object toward Destination as an absolute local position. The
 * duration is Destination's length divided by Speed, which is the distance from the local origin,
 * not from where the object stands. An object starting at (-200, 0) with Destination (-1000, 0)
 * and Speed 100 still takes 10 s.
 */
using Common;
using Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Components.ObjectMovement
{
    public class TweenedMove : MonoBehaviour
    {
        public Vector2 Destination = new Vector2(-1000, 0);
        public float Speed = 1;
        public float StartDelay;
        
        private float _time;
        private LTDescr _tweenMove;
        
        private void Start()
        {
            // A Speed of zero gives a duration of float.MaxValue instead of dividing by zero.
            if (Speed == 0)
                _time = float.MaxValue;
            else
                _time = Destination.magnitude / Speed;
            StartDelay.WithCoroutineFor(this, StartMoving);
        }

        private void StartMoving()
        {
            // No tween is started if the object was destroyed during the delay.
            if (!this.IsDestroyedOrNull())
                _tweenMove = LeanTween
                    .moveLocal(gameObject, Destination, _time)
                    .setEase(LeanTweenType.easeInSine);
        }

        public void Cancel()
        {
            if (_tweenMove != null) 
                LeanTween.cancel(_tweenMove.uniqueId);
        }

        private void OnDestroy()
        {
            if (!this.IsDestroyedOrNull()) Cancel();
        }
    }
}
