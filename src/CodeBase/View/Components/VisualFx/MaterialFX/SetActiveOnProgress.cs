/*
 * Toggles its GameObject from progress with hysteresis: it starts inactive, switches on when
 * progress rises to ActivateOnProgress and off when progress falls to DeactivateOnProgress.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    [RequireComponent(typeof(IProgress))]
    public class SetActiveOnProgress : MonoBehaviour
    {
        public float ActivateOnProgress = 0.01f;
        public float DeactivateOnProgress = 0.02f;
        private float _prev;

        private void Awake()
        {
            var progres = GetComponent<IProgress>();
            progres.OnProgress += OnProgress;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Direction comes from _prev, which starts at 0; with the defaults, rising past 0.01
        /// activates and falling to 0.02 or below deactivates.
        /// </summary>
        private void OnProgress(float t)
        {
            if (!gameObject.activeSelf && ActivateOnProgress <= t && t > _prev)
            {
                gameObject.SetActive(true);
            }
            else if (gameObject.activeSelf && DeactivateOnProgress >= t && t < _prev)
            { 
                gameObject.SetActive(false);
            }
            _prev = t;
        }
    }
}
