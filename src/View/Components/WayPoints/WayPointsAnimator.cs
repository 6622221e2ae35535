/*
 * Moves this object along a WayPoints path over TotalTime seconds, spacing progress by distance so
 * speed stays even. Awake snaps it to the last point and precomputes each point's fraction of the
 * total length. Update derives the phase from the time since Play plus a saved start phase, and
 * mirrors it when travelling backward. It then finds the segment by binary search and interpolates
 * inside it. Each finished run flips the direction, so runs ping-pong, and Looping restarts play
 * at once. OnPointPassed reports each newly entered point index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class WayPointsAnimator : MonoBehaviour
    {
        public WayPoints WayPoints;
        
        public float TotalTime = 1;
        public bool Looping;
        public bool PlayOnAwake;
        
        private float _totalDistance;
        private float _startPhase;
        private bool _playing;
        private bool _reverse;
        private List<float> _weights;
        private float _startTime;
        private float _phase;
        private int _lastIndex;

        public event Action<int, bool> OnPointPassed;

        private void Awake()
        {
            // Starts on the last point, although the first run goes forward from point 0, so the
            // first played frame moves it near the start.
            transform.position = WayPoints.WorldCoordinate(WayPoints.LocalPoints.Count-1);

            ConstructWeights();

            if (PlayOnAwake)
            {
                Play();
            }
        }

        public void Play() 
        {
            _playing = true;
            // The phase is measured from this moment, and any progress saved by Pause is added
            // through _startPhase.
            _startTime = Time.time;
        }

        public void Pause()
        {
            // Saves the progress made in the current run. _phase is already mirrored when going
            // backward, and 1 - _phase undoes that. For example, a backward displayed phase of 0.3
            // is stored as 0.7.
            _startPhase = _reverse ? 1 - _phase : _phase;
            _playing = false;
        }

        private void Update()
        {
            if (!_playing) return;

            var time = Time.time;
            // Example: with TotalTime 4, one second after Play with no saved progress gives phase
            // 0.25.
            _phase = (time - _startTime) / TotalTime + _startPhase;
            // Checked before mirroring, so the raw forward-running value decides the end in both
            // directions.
            if (_phase >= 1f)
            {
                RouteEnded();
                return;
            }
            if (_reverse)
            {
                // Backward runs map raw phase 0→1 onto path fraction 1→0.
                _phase = 1 - _phase;
            }
            
            int weightIndex = BinarySearch(_weights, _phase);

            // The last index leaves no next point to lerp toward, so the object is placed on the
            // final point.
            if (weightIndex == _weights.Count - 1)
            {
                transform.position = WayPoints.WorldCoordinate(WayPoints.LocalPoints.Count - 1);
                return;
            }

            // Moving backward through segment i, the next point reached is i+1, so that index is
            // reported.
            NotifyNewIndex(_reverse ? weightIndex + 1 : weightIndex);

            MoveTransform(weightIndex);
        }

        private void MoveTransform(int index)
        {
            // Example: weights [0, 0.5, 1] and phase 0.75 give index 1 and deltaT 0.5, halfway
            // between points 1 and 2.
            var deltaPhase = _phase - _weights[index];
            var deltaNextPhase = _weights[index + 1] - _weights[index];
            var deltaT = deltaPhase / deltaNextPhase;
            transform.position = Vector3.Lerp(WayPoints.WorldCoordinate(index), WayPoints.WorldCoordinate(index + 1), deltaT);
        }

        private void NotifyNewIndex(int index)
        {
            // Notifies once per new index rather than every frame.
            if (_lastIndex == index) return;
            _lastIndex = index;
            OnPointPassed?.Invoke(index, _reverse);
        }
        
        private void RouteEnded()
        {
            _playing = false;
            // A forward run ends at the last point, and a backward run ends at point 0.
            var lastIndex = _reverse ? 0 : WayPoints.LocalPoints.Count - 1;
            transform.position = WayPoints.WorldCoordinate(lastIndex);
            NotifyNewIndex(lastIndex);
            // The next run starts fresh in the opposite direction.
            _startPhase = 0;
            _reverse = !_reverse;
            if (Looping)
            {
                Play();
            }
        }

        private static int BinarySearch(List<float> a, float phase)
        {
            // Expects weights ascending from 0 to 1 and returns the segment start i with a[i] <=
            // phase <= a[i+1]. Phases at or beyond the ends map to the first or last index.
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

        private void ConstructWeights()
        {
            _weights = new List<float>(WayPoints.LocalPoints.Count);
            // TotalDistance uses offsets while this loop uses world coordinates. Both share the
            // same translation, so the segment lengths agree.
            _totalDistance = WayPoints.TotalDistance();
            var distance = 0f;
            // Example: four points with segment lengths 1, 1 and 2 give weights [0, 0.25, 0.5, 1].
            _weights.Add(0f);
            for (int i = 1; i < WayPoints.LocalPoints.Count - 1; i++)
            {
                distance += (WayPoints.WorldCoordinate(i - 1) - WayPoints.WorldCoordinate(i)).magnitude;
                _weights.Add(distance / _totalDistance);
            }

            _weights.Add(1f);
        }
    }
}
