/*
 * Plays a list of SpriteFX parts one after another and calls a finish callback after the last. A
 * looping part is played without a callback and advanced by a timer of AnimationTime seconds; a
 * non-looping part advances from its own completion callback. Before each part starts, every other
 * part is terminated.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View.Components;
using CodeBase.Common;
using Common;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class SpriteFxSequence : MonoBehaviour
    {
        [Serializable]
        private class SpriteFxPart
        {
            public SpriteFX SpriteFX;
            public float AnimationTime;
        }

        [SerializeField]
        private List<SpriteFxPart> Items = new();

        private int _currentIndex;
        private DelayToken _delayed;
        private Action _onFinished;

        public void Play(Action onFinished)
        {
            _currentIndex = 0;
            _onFinished = onFinished;
            PlayNext();
        }

        private void PlayNext()
        {
            StopPrevious();
            var spriteFxPart = Items[_currentIndex];
            if (spriteFxPart.SpriteFX.Looping)
            {
                spriteFxPart.SpriteFX.Play(null);
                // Looping parts get no completion callback, so this timer decides when they end.
                _delayed = Delay.For(spriteFxPart.AnimationTime, AnimationFinished);
            }
            else
            {
                spriteFxPart.SpriteFX.Play(AnimationFinished);
            }
        }

        private void StopPrevious()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if(i == _currentIndex)
                    continue;
                Items[i].SpriteFX.Terminate(false, false);
            }
        }

        private void AnimationFinished()
        {
            _currentIndex++;
            _delayed = null;
            if (_currentIndex >= Items.Count)
            {
                _onFinished?.Invoke();
            }
            else
            {
                PlayNext();
            }
        }

        /// <summary>
        /// Drops the pending timer and the finish callback, then terminates the current part unless
        /// the sequence has already passed its last item.
        /// </summary>
        public void Cancel()
        {
            _delayed.SafeDestroy();
            _delayed = null;
            _onFinished = null;
            if (_currentIndex < Items.Count)
            {
                Items[_currentIndex].SpriteFX.Terminate(false, false);
            }
        }

        private void OnDestroy() => Cancel();
    }
}
