/*
 * Sways the object left and right around the x position it had at start, following a sine of the
 * shared game clock.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public class Wiggle : ControllerBase
    {
        public GameObject Wiggler;
        public float Frequency = 1f;
        public float Magnitude;
        public Vector3 Range = Vector3.zero;

        private Vector3 _pos;

        protected override void OnStart()
        {
            _pos = transform.localPosition;
        }

        public override void Update()
        {
            // The amplitude is Magnitude × 100, so 0.01 gives ±1 unit. One full sway takes 2π /
            // Frequency seconds.
            float sin = Magnitude * 100 * Mathf.Sin(Common.Game.Time.Current * Frequency);
            transform.localPosition = new Vector3(_pos.x + sin, _pos.y, _pos.z);
        }
    }
}
