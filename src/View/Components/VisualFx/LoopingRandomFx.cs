/*
 * Plays randomly picked SpriteFX items one after another for as long as _playing stays set. Each
 * finished item's callback calls PlayNext, which picks the next item. Play sets the flag and
 * starts the chain. Stopping or disabling the object clears the flag and terminates the current
 * item, so the chain ends. With PlayOnAwake, the chain starts one frame after each enable.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using Common;
using UnityEngine;

namespace View.Components.VisualFx
{
    public class LoopingRandomFx : VisualFx
    {
        public List<SpriteFX> Items = new List<SpriteFX>();
        public bool PlayOnAwake;

        SpriteFX _currentPlaying;
        bool _playing;

        public override bool IsPlayedOnAwake { get => PlayOnAwake; set => PlayOnAwake = value; }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            if (PlayOnAwake)
            {
                _playing = true;
                // The flag is set now, but the first pick waits one frame; a disable during that
                // frame clears the flag, and PlayNext then returns at once.
                Delay.OneFrame(PlayNext);
            }
        }

        void PlayNext()
        {
            if (!_playing)
                return;

            _currentPlaying = Items.PickRandom();
            _currentPlaying.Play(PlayNext);
        }

        public override void PlayWithChildren(Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            Play(at, isWorldPos, afterPlayed);
        }

        public override void PlayWithChildren(Action afterPlayed = null)
        {
            Play(afterPlayed);
        }

        public override void Play(Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(position, isWorldPos);
            Play(afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            _playing = true;
            PlayNext();
        }

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            _playing = false;
            _currentPlaying?.Terminate();
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            _playing = false;
            StopLoopingWithChildren(null);
        }
    }
}
