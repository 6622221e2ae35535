/*
 * Plays enemy sounds picked at random for each sound kind. On start, if the enemy's Monster has
 * sound data, RefreshData stores it and builds one RandomPicker per kind. Play asks that kind's
 * picker for its next clip and plays it as a one-shot, either on a custom source registered for
 * that kind or on the default source. Until RefreshData has run with non-empty data, Play returns
 * without any sound.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.View.Controllers.Enemies.Sound;
using Common.Random;
using StaticData.Data;
using UnityEngine;

namespace View.Controllers.Enemies.Sound {
    public class EnemySound : EnemyDependant {
        [SerializeField] private AudioSource _audioSource;
        public List<CustomAudioSource> CustomAudioSources;

        /// <summary>
        /// Keyed by the kinds in _soundData.Clips, one picker per kind. The dictionary is cleared
        /// and refilled on every RefreshData, so kinds absent from new data stop playing.
        /// </summary>
        private readonly Dictionary<EnemySoundClip, RandomPicker<AudioClip>> _randomPickers =
            new Dictionary<EnemySoundClip, RandomPicker<AudioClip>>();

        private EnemySoundData _soundData;

        public AudioSource AudioSource => _audioSource;

        protected override void OnStart() {
            base.OnStart();
            if (Monster?.SoundData != null)
                RefreshData(Monster.SoundData);
        }

        public void RefreshData(EnemySoundData soundData) {
            _soundData = soundData;
            BuildRandomPickers();
        }

        public void Play(EnemySoundClip soundClip) {
            if (_randomPickers.IsNullOrEmpty())
                return;

            if (!_randomPickers.ContainsKey(soundClip))
                return;

            var clip = _randomPickers[soundClip].Next();
            // Unity's bool check also rejects a destroyed clip, so a null or destroyed pick is
            // skipped silently.
            if (!clip)
                return;

            PickSource(soundClip).PlayOneShot(clip);
        }

        private AudioSource PickSource(EnemySoundClip soundClip) {
            if (CustomAudioSources.IsNullOrEmpty())
                return _audioSource;

            // The first entry whose Clip matches wins; if none matches, the default source is
            // used.
            var custom = CustomAudioSources.Find(x => x.Clip == soundClip);
            if (custom == null)
                return _audioSource;

            return custom.AudioSource;
        }

        private void BuildRandomPickers() {
            _randomPickers.Clear();

            if (_soundData == null || _soundData.Clips.IsNullOrEmpty())
                return;

            foreach (var soundClip in _soundData.Clips.Keys) {
                var clips = _soundData.Clips[soundClip];
                _randomPickers[soundClip] = new RandomPicker<AudioClip>(clips);
            }
        }
    }
}
