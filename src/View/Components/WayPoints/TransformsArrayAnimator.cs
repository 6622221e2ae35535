/*
 * Moves this object along the points of a TransformsArray at an even pace per unit of path length.
 * Awake snaps it to the first point and precomputes each point's fraction of the total distance.
 * Each Update advances a phase between 0 and 1, either by time (1/TotalTime per second) or by
 * Speed. It then finds the segment holding that phase by binary search and interpolates inside it.
 * At an end the run either reverses (ping-pong) or wraps the phase (MaryGoRound), and Looping
 * restarts play. OnTransformPassed reports each newly entered point along with the direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class TransformsArrayAnimator : MonoBehaviour
    {
        public TransformsArray Transforms;
        public bool ByTime = true;
        public float TotalTime = 1;
        public float Speed   = 1;
        public bool Looping;
        public bool PlayOnAwake;
        public bool MaryGoRound;
        public float PlayDelay;
        
        private float _totalDistance;
        private bool _playing;
        private bool _reverse;
        private List<float> _weights;
        private float _startedTime;
        private float _phase;
        private int _lastIndex;

        public event Action<Transform, bool> OnTransformPassed;
        
        private float _initialTotalTime;
        private bool _initialReverse;
        private float _delayedTime;

        private void Awake()
        {
            // Index 0 must exist. The object starts on the first point whatever direction is later
            // used.
            transform.position = Transforms[0].position;

            ConstructWeights();

            if (PlayOnAwake)
            {
                Play();
            }

            // Captured after the optional Play, so ResetToInitial restores these values.
            _initialTotalTime = TotalTime;
            _initialReverse = _reverse;
        }

        public void Play()
        {
            _playing = true;
        }

        private void OnEnable()
        {
            // Marks the start time for PlayDelay, and resets on every enable.
            _startedTime = Time.time;
        }

        public void Reverse()
        {
            _reverse = !_reverse;
        }
        
        public void Pause()
        {
            _playing = false;
        }

        public void ChangeTotalTime(float newTime)
        {
            TotalTime = newTime;
        }

        public void ResetToInitial()
        {
            TotalTime = _initialTotalTime;
            _reverse = _initialReverse;
        }
        
        private void Update()
        {
            if (!_playing) return;

            // The delay is measured from the last enable, not from Play.
            if (PlayDelay > 0)
            {
                
                _delayedTime = Time.time - _startedTime;
                if (PlayDelay > _delayedTime)
                {
                    return;
                }
            }
            
            
            CalculatePhase();
            
            // The run ends when the phase passes 1 going forward or 0 going backward; && binds
            // tighter than ||.
            if (_phase >= 1f && !_reverse || _phase <= 0f && _reverse)
            {
                RouteEnded();
                return;
            }

            int weightIndex = BinarySearch(_weights, _phase);
            // The search returns the final index when the phase is at or past 1 or falls in the
            // last slot. There is then no next point to lerp toward, so the object sits on the
            // last point.
            if (weightIndex == _weights.Count - 1)
            {
                transform.position = Transforms[Transforms.Count - 1].position;
                return;
            }
            // Moving backward through segment i, the point ahead is i+1, so that index is
            // reported.
            NotifyNewIndex(_reverse ? weightIndex + 1 : weightIndex);
            MoveTransform(weightIndex);
        }

        private void CalculatePhase()
        {
            // Example: ByTime with TotalTime 2 at 60 fps adds 1/120 per frame. Without ByTime,
            // Speed is phase per second, whatever the path length.
            _phase += DistanceByFrame() * (_reverse ? -1 : 1);
        }

        private float DistanceByFrame()
        {
            return !ByTime ? Speed * Time.deltaTime : Time.deltaTime / TotalTime;
        }

        private void MoveTransform(int index)
        {
            // Example: weights [0, 0.25, 1] and phase 0.5 give index 1 and deltaT (0.5-0.25)/0.75
            // = 1/3 along the second segment.
            var deltaPhase = _phase - _weights[index];
            var deltaNextPhase = _weights[index + 1] - _weights[index];
            var deltaT = deltaPhase / deltaNextPhase;
            transform.position = Vector3.Lerp(Transforms[index].position, Transforms[index + 1].position, deltaT);
        }

        private void NotifyNewIndex(int index)
        {
            // Fires only when the index changes, so the event runs once per point entered rather
            // than every frame.
            if (_lastIndex == index) return;
            _lastIndex = index;
            OnTransformPassed?.Invoke(Transforms[index], _reverse);
        }
        
        private void RouteEnded()
        {
            _playing = false;
            // Clamps any overshoot to exactly 0 or 1.
            _phase = Mathf.Max(0, _phase);
            _phase = Mathf.Min(1, _phase);
            
            int lastIndex;
            if (MaryGoRound)
            {
                // MaryGoRound keeps the direction and jumps the phase to the opposite end, so the
                // route restarts from its beginning. For example, a forward phase of 1 becomes 0
                // at point 0.
                lastIndex = _reverse ? Transforms.Count-1: 0;
                _phase = 1 - _phase;
            }
            else
            {
                lastIndex = _reverse ? 0 : Transforms.Count - 1;
                // Otherwise the direction flips and the object stays at the end it reached
                // (ping-pong).
                _reverse = !_reverse;
            }
            transform.position = Transforms[lastIndex].position;
            NotifyNewIndex(lastIndex);
            
            // Without Looping, play stops here until Play is called again.
            if (Looping)
            {
                Play();
            }
        }

        private static int BinarySearch(List<float> a, float phase)
        {
            // Expects weights ascending from 0 to 1 and returns the index i whose segment has a[i]
            // <= phase <= a[i+1]. Example: [0, 0.25, 1] with phase 0.5 checks m=1 and returns 1.
            if (phase <= 0) return 0;
            if (phase >= 1) return a.Count - 1;

            int l = 0, r = a.Count - 1;
            while (l <= r)
            {
                int m = (l + r) / 2;

                if (m == a.Count - 1) return a.Count - 1;
                float value = a[m];
                float nextValue = a[m + 1];

                if (phase < value)
                    r = m;
                else if (phase > nextValue)
                    l = m;
                else return m;
            }

            return 0;
        }

        public Vector3 NextPoint()
        {
            // Looks one point past the last reported index in the current direction, clamped to
            // the array's ends.
            var nextIndex = _reverse ? _lastIndex - 1 : _lastIndex + 1;
            nextIndex = Math.Max(0, nextIndex);
            nextIndex = Math.Min(Transforms.Count - 1, nextIndex);

            return Transforms[nextIndex].position;
        }

        private void ConstructWeights()
        {
            // Example: points at x 0, 1 and 4 give a total of 4 and weights [0, 0.25, 1]. The
            // first and last weights are set exactly to 0 and 1.
            _weights = new List<float>(Transforms.Count);
            _totalDistance = Transforms.TotalDistance();
            var distance = 0f;
            _weights.Add(0f);
            for (int i = 1; i < Transforms.Count - 1; i++)
            {
                distance += (Transforms[i - 1].position - Transforms[i].position).magnitude;
                _weights.Add(distance / _totalDistance);
            }

            _weights.Add(1f);
        }

        private void OnDisable()
        {
            // Subtracts the elapsed part of the delay, so a re-enable (which resets _startedTime)
            // waits only for the remainder.
            if (PlayOnAwake && PlayDelay > 0)
            {
                PlayDelay -= _delayedTime; 
            }
        }
    }
}
