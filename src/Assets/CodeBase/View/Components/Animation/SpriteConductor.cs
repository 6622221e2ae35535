/*
 * Plain helper, not a component, that picks frames for a SpriteRenderer and uses Parent to run its
 * coroutines. The idle loop plays only when the owner calls PlayIdle each frame, which picks a
 * frame from the shared game clock. The one-shot sequences run as a coroutine and turn idle off
 * while they play. Only one one-shot is tracked in _activeAnimation, and starting another stops it
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public class SpriteConductor
    {
        /// <summary>
        /// PlayIdle is gated on this flag, which the one-shot sequences and Terminate clear and
        /// ResetToIdle sets again.
        /// </summary>
        private bool _shouldPlayIdle = true;
        private IEnumerator _activeAnimation;

        public int IdleFps;
        public Sprite[] ActiveSprites;
        public Sprite[] DefaultSprites;

        public readonly SpriteRenderer SpriteRenderer;
        public readonly MonoBehaviour Parent;

        public SpriteConductor(SpriteRenderer spriteRenderer, MonoBehaviour parent)
        {
            SpriteRenderer = spriteRenderer;
            Parent = parent;
        }

        public SpriteConductor(SpriteRenderer spriteRenderer, Sprite[] active, int idleFPS, MonoBehaviour parent)
        {
            SpriteRenderer = spriteRenderer;
            Parent = parent;
            ActiveSprites = active;
            // Both fields hold the same array, not a copy.
            DefaultSprites = ActiveSprites;
            IdleFps = idleFPS;
        }

        public void Initialize(string spritesPath, int fps)
        {
            // A null or empty path leaves the sprites, fps and idle state unchanged.
            if (string.IsNullOrEmpty(spritesPath)) return;
            ActiveSprites = Resources.LoadAll<Sprite>(spritesPath);
            DefaultSprites = ActiveSprites;
            IdleFps = fps;
            ResetToIdle();
        }

        public void PlayIdle()
        {
            if (!_shouldPlayIdle) return;
            if (ActiveSprites == null) return;
            // The frame comes from absolute time, not from a counter. At t = 2.3 s and 8 fps the
            // frame is 18, and with 6 sprites 18 % 6 shows frame 0.
            int currentFrame = (int)(Common.Game.Time.Current * IdleFps);
            currentFrame %= ActiveSprites.Length;
            SpriteRenderer.sprite = ActiveSprites[currentFrame];
        }

        public void PlayOnce(Sprite[] sprites, int fps, bool continueWithIdle, Action callback = null, bool leaveLastSprite = false)
        {
            // A stopped sequence never reaches its callback or its return to idle.
            if (_activeAnimation != null) Parent.StopCoroutine(_activeAnimation);
            _activeAnimation = DoPlayOnce(sprites, fps, continueWithIdle, callback, leaveLastSprite);
            Parent.StartCoroutine(_activeAnimation);
        }

        public void ReplaceOnce(Sprite[] sprites, float fps, Action callback = null, Action onIndexCallback = null,
            int callbackIndex = -1)
        {
            if (_activeAnimation != null) Parent.StopCoroutine(_activeAnimation);
            _activeAnimation = DoReplaceOnce(sprites, fps, callback, onIndexCallback, callbackIndex);
            Parent.StartCoroutine(_activeAnimation);
        }

        /// <summary>
        /// Starting this directly, not through PlayOnce, leaves it out of _activeAnimation, so
        /// PlayOnce, ReplaceOnce and Terminate cannot stop it.
        /// </summary>
        public IEnumerator DoPlayOnce(Sprite[] sprites, int fps, bool continueWithIdle, Action callback = null, bool leaveLastSprite = false)
        {
            StopIdle();
            
            foreach (Sprite sprite in sprites)
            {
                SpriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(1f / fps);
            }

            // Unless leaveLastSprite is set, the renderer is emptied before the callback runs.
            // Idle resumes only if continueWithIdle is true.
            if (!leaveLastSprite) SpriteRenderer.sprite = null;
            callback?.Invoke();
            if(continueWithIdle) ResetToIdle();
        }

        public IEnumerator DoReplaceOnce(Sprite[] sprites, float fps, Action finishCallback = null, Action onIndexCallback = null, int callbackIndex = -1)
        {
            StopIdle();

            int index = 0;
            while (index < sprites.Length)
            {
                Sprite sprite = sprites[index];
                // The index callback fires just before that frame is shown. With callbackIndex 2
                // it runs as the third sprite appears. Any value of -1 or below, or one past the
                // end, turns it off.
                if (onIndexCallback != null && callbackIndex > -1 && callbackIndex < sprites.Length && index == callbackIndex) onIndexCallback();
                SpriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(1f / fps);
                index++;
            }
            
            // Unlike DoPlayOnce, idle is turned back on before the finish callback, and the last
            // sprite is left on the renderer.
            ResetToIdle();
            finishCallback?.Invoke();
        }
        
        /// <summary>
        /// ReplaceOnce starts the other overload, so this one must be started by the caller. Any
        /// frame index that is a key in the table fires its action before that frame is shown.
        /// </summary>
        public IEnumerator DoReplaceOnce(Sprite[] sprites, float fps, Action finishCallback, Dictionary<int, Action> frameCallbacks)
        {
            StopIdle();

            int frame = 0;
            while (frame < sprites.Length)
            {
                Sprite sprite = sprites[frame];
                if (frameCallbacks != null && frameCallbacks.ContainsKey(frame)) 
                    frameCallbacks[frame].Invoke();
                SpriteRenderer.sprite = sprite;
                yield return new WaitForSeconds(1f / fps);
                frame++;
            }
            
            ResetToIdle();
            finishCallback?.Invoke();
        }

        public void ResetToIdle() => _shouldPlayIdle = true;
        public void StopIdle() => _shouldPlayIdle = false;
        /// <summary>
        /// Stops the tracked sequence and idle, but leaves the current sprite showing and keeps the
        /// coroutine reference.
        /// </summary>
        public void Terminate()
        {
            if(_activeAnimation != null) Parent.StopCoroutine(_activeAnimation);
            _shouldPlayIdle = false;
        }
    }
}
