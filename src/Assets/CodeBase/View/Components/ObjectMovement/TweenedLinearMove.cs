/*
 * After StartDelay, moves the object in world space by the Destination offset at constant speed.
 * The tween time is the offset's length divided by Speed: with the default (-1000, 0) and Speed
 * 100 it takes 10 s. The target is fixed from the position the object has when the move starts,
 * and destroying the object cancels the tween.
 */
using Assets.CodeBase.Common.Extensions;
using Common;
using Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Components.ObjectMovement
{
    public class TweenedLinearMove : MonoBehaviour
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
            // The delay can outlast the object, so no tween is started once it is gone.
            if (!this.IsDestroyedOrNull())
                _tweenMove = LeanTween
                    .move(gameObject, transform.position.AddX(Destination.x).AddY(Destination.y), _time)
                    .setEase(LeanTweenType.linear);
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
