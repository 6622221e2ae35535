/*
 * Plays one randomly picked clip from Clips through an AudioSource, either once on Awake or
 * whenever Play is called. The picker is built in Awake, so Play works only after Awake has run.
 */
using System.Collections.Generic;
using Common.Random;
using UnityEngine;

namespace View.Components.Sounds
{
    public class PlayRandomSound : MonoBehaviour
    {
        public AudioSource AudioSource;
        public List<AudioClip> Clips;
        RandomPicker<AudioClip> _randomClipPicker;
        public bool PlayOnAwake;

        void Awake()
        {
            if (AudioSource == null)
                AudioSource = GetComponentInChildren<AudioSource>();

            _randomClipPicker = new RandomPicker<AudioClip>(Clips);
            if (PlayOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            var clip = _randomClipPicker.Next();
            // Unity's bool check on the clip skips destroyed clips as well as null ones.
            if (!clip)
                return;

            AudioSource.PlayOneShot(clip);
        }
    }
}
