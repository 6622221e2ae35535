/*
 * Draws a connection between two door icons. SetPoints centres, stretches and rotates the line's
 * rect between two map points, shortened by a padding. Initialize binds the line to both doors'
 * locks. The line stays active only while both have been seen and are unlocked, and it re-checks
 * whenever either lock raises an event.
 */
using System;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;

namespace View.Controllers.Map
{
    public class MapLine : MonoBehaviour
    {
        /// <summary>
        /// The unrotated line runs along +y, so 90 degrees are taken off the direction angle.
        /// </summary>
        private const float InitialAngle = 90f;

        private Lock _lock1;
        private Lock _lock2;

        public void SetPoints(Vector2 point1, Vector2 point2, float padding)
        {
            RectTransform rectTransform = (RectTransform)transform;
            // The rect's current height is the unit length for scaling. Example: height 10, points
            // 100 apart and padding 20 give a y scale of 8.
            float baseLength = rectTransform.rect.height;
            Vector2 center = Vector2.Lerp(point1, point2, 0.5f);
            rectTransform.anchoredPosition = center;

            Vector2 dir = point1 - point2;
            // The padding shortens the line so that it stops short of the icons at both ends.
            float length = dir.magnitude - padding;

            rectTransform.localScale = new Vector3(1, length / baseLength, 1);

            const float constant = (float)(180.0 / Math.PI);
            // Example: a direction of (0, 50) has atan2 90°, giving 0 rotation; a direction of
            // (50, 0) gives 0 − 90 = −90°.
            float angle = constant * (float)Math.Atan2(dir.y, dir.x) - InitialAngle;
            Quaternion rot = Quaternion.Euler(0, 0, angle);
            rectTransform.rotation = rot;
        }

        public void Initialize(Lock lock1, Lock lock2)
        {
            _lock1 = lock1;
            _lock2 = lock2;
            Subscribe(lock1);
            Subscribe(lock2);
            UpdateState();
        }

        private void Subscribe(Lock locker)
        {
            locker.BecameSeen += UpdateState;
            locker.LockedChanged += UpdateState;
        }

        private void UpdateState()
        {
            bool activeSelf = DoorReachable(_lock1) && DoorReachable(_lock2);
            // Calls SetActive only when the state really changes.
            if(gameObject.activeSelf != activeSelf)
                gameObject.SetActive(activeSelf);
        }

        private static bool DoorReachable(Lock locker)
        {
            return locker.Seen && !locker.Locked;
        }

        private void OnDestroy()
        {
            UnSubscribe(_lock1);
            UnSubscribe(_lock2);
        }

        private void UnSubscribe(Lock locker)
        {
            // Guards OnDestroy when Initialize never ran and the locks are still null.
            if(locker == null)
                return;
            
            locker.BecameSeen -= UpdateState;
            locker.LockedChanged -= UpdateState;
        }
    }
}
