/*
 * Plays audio clips on an AudioSource and raises PlayedSound after each request. If no source is
 * assigned in the inspector, Awake uses one found on this object or its children. PlayRandomSound
 * picks one clip from a set and goes through PlaySound, so the event fires for both paths.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace View.Components.Sounds
{
    public class PlaySoundFromEvent : MonoBehaviour
    {
        public AudioSource AudioSource;

        public event Action PlayedSound;

        private void Awake()
        {
            if (AudioSource == null)
                AudioSource = GetComponentInChildren<AudioSource>();
        }

        /// <summary>
        /// Marked as used implicitly, so no direct C# caller is expected.
        /// </summary>
        [UsedImplicitly]
        public void PlaySound(AudioClip clip)
        {
            AudioSource?.PlayOneShot(clip);
            // Raised even when no AudioSource exists and nothing was played.
            PlayedSound?.Invoke();
        }

        [UsedImplicitly]
        public void PlayRandomSound(Sound.AudioClipSet set)
        {
            // A null or empty clip set returns early, so PlayedSound is not raised.
            if (set.Items.IsNullOrEmpty())
                return;

            var clip = set.Items.PickRandom();

            PlaySound(clip);
        }
    }
}
