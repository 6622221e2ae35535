/*
 * After StartDelay, drifts the object at a constant velocity. When there is no vertical speed it
 * also bobs its y toward a sine wave around a base height. The base position and phase are taken
 * once, when the delay first runs out. Speed and bobbing use different clocks: Unity's
 * Time.deltaTime and the shared game clock.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components.ObjectMovement
{
    public class WavyFloat : ControllerBase
    {
        public float SpeedX;
        public float SpeedY;
        public float Frequency;
        public float Magnitude;
        public float StartDelay;

        public bool RandomizeMagnitude;

        private Vector2 _initialPos;
        private float _initialPhase;
        private float _direction;
        private bool _ready;

        protected override void OnStart()
        {
            // This seeds Unity's shared Random generator with this object's instance id, which
            // also changes the sequence every other Random user sees afterwards.
            Random.InitState(GetInstanceID());
            if (RandomizeMagnitude == false) return;
            // With RandomizeMagnitude on, a Magnitude of 2 becomes a value in [1, 3], then gets a
            // random sign.
            Magnitude += Random.Range(-Magnitude / 2, Magnitude / 2);
            Magnitude *= Common.Extensions.EnumerableExtensions.PickRandom(new [] { -1, 1 });
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // These are set again once when the delay runs out, because _ready is still false
            // then.
            _initialPhase = 0;
            _initialPos = transform.localPosition;
        }

        public override void Update()
        {
            // The delay keeps counting down below zero every frame. Only its sign is checked.
            StartDelay -= Common.Game.Time.DeltaTime;

            if (StartDelay > 0) return;

            if (_ready == false)
            {
                _initialPos = transform.localPosition;
                _initialPhase = 0;
                _ready = true;
            }
            
            if (SpeedX != 0 || SpeedY != 0)
                transform.Translate(new Vector2(SpeedX, SpeedY) * Time.deltaTime);

            // Lerp with t = deltaTime moves only part of the gap each frame, about 1.6 % at 60
            // fps, so the bob lags and smooths the sine instead of following it exactly.
            if (SpeedY == 0 && Magnitude != 0)
                transform.localPosition = Vector3.Lerp(transform.localPosition,
                    transform.localPosition.Y(_initialPos.y + GetSinValue()),
                    Time.deltaTime);
        }

        private float GetSinValue()
        {
            // The phase advances inside this call, so it must run once per Update to keep time.
            return Magnitude * Mathf.Sin(Frequency * (_initialPhase += Common.Game.Time.DeltaTime)); 
        }
    }
}
