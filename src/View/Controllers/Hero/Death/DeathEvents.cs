/*
 * Plays up to three assigned clips as one-shots on AudioSource when the DeathAnimator raises its
 * numbered events. Handlers are attached in OnAwake and detached in CleanUp, so CleanUp must run
 * for the animator to stop holding references to this component. A handler whose clip is
 * unassigned does nothing. RequireComponent only guarantees a DeathAnimator on the object; the
 * Animator field must still be assigned or OnAwake throws.
 */
using Assets.CodeBase.Sound;
using CodeBase.View.Controllers.Hero.Death;
using UnityEngine;
using Zenject;

namespace View.Controllers.Hero.Death {
    [RequireComponent(typeof(DeathAnimator))]
    public class DeathEvents : Assets.CodeBase.View.Controllers.ControllerBase {
        public DeathAnimator Animator;
        public AudioSource AudioSource;

        public AudioClip SoundFxOnEvent1;
        public AudioClip SoundFxOnEvent2;
        public AudioClip SoundFxOnEvent3;

        private ISoundService _soundDirector;

        [Inject]
        private void Construct(ISoundService soundDirector) => _soundDirector = soundDirector;

        protected override void OnAwake() {
            base.OnAwake();
            Animator.OnEvent1 += PlaySoundFxOnEvent1;
            Animator.OnEvent2 += PlaySoundFxOnEvent2;
            Animator.OnEvent3 += PlaySoundFxOnEvent3;
        }

        private void PlaySoundFxOnEvent1() {
            if (SoundFxOnEvent1 != null)
                AudioSource.PlayOneShot(SoundFxOnEvent1);
        }
        private void PlaySoundFxOnEvent2() {
            if (SoundFxOnEvent2 != null)
                AudioSource.PlayOneShot(SoundFxOnEvent2);
        }

        private void PlaySoundFxOnEvent3() {
            if (SoundFxOnEvent3 != null)
                AudioSource.PlayOneShot(SoundFxOnEvent3);
        }

        public override void CleanUp() {
            base.CleanUp();

            Animator.OnEvent1 -= PlaySoundFxOnEvent1;
            Animator.OnEvent2 -= PlaySoundFxOnEvent2;
            Animator.OnEvent3 -= PlaySoundFxOnEvent3;
        }
    }
}
