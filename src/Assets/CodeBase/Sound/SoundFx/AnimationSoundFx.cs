/*
 * Switches a sound effect by playing one of two named clips on the Animation component it
 * requires. It stops the current clip first, so each switch starts the chosen clip fresh.
 */
using UnityEngine;

namespace Assets.CodeBase.Sound.SoundFx
{
    [RequireComponent(typeof(Animation))]
    public class AnimationSoundFx : SoundFx
    {
        public string ActiveAnimation = "active";
        public string InactiveAnimation = "inactive";

        private Animation _animation;

        private void Awake()
        {
            _animation = GetComponent<Animation>();
        }

        protected override void SetActive(bool active)
        {
            _animation.Stop();
            _animation.Play(active ? ActiveAnimation : InactiveAnimation);
        }
    }
}
