/*
 * Drives three AudioMixer parameters from normalized volume fields and plays the music sources on
 * request. LateUpdate rewrites the parameters every frame, so a field change applies by the end of
 * that frame.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Assets.CodeBase.Sound
{
    public class MusicMixerWrapper : MonoBehaviour
    {
        public AudioMixer Mixer;

        public AudioSource MainTheme;
        public AudioSource CombatTheme;
        public AudioSource CombatFinish;

        public float MainThemeVolume;
        public float CombatThemeVolume;
        public float MasterVolume;
        
        private void LateUpdate()
        {
            Mixer.SetFloat("mainThemeVolume", NormalizedToDb(MainThemeVolume));
            Mixer.SetFloat("combatThemeVolume", NormalizedToDb(CombatThemeVolume));
            Mixer.SetFloat("musicAnimationMasterVolume", NormalizedToDb(MasterVolume));
        }
        
        public void PlayMain() => 
            MainTheme.Play();

        public void PlayCombat() => 
            CombatTheme.Play();

        public void PlayCombatFinish() => 
            CombatFinish.Play();
        
        /// <summary>
        /// Maps 0..1 linearly onto -80..0 dB, so 0.5 gives -40. Mathf.Lerp clamps its factor, so
        /// values outside 0..1 give -80 or 0.
        /// </summary>
        private static float NormalizedToDb(float normalized)
        {
            return Mathf.Lerp(-80, 0, normalized);
        }
    }
}
