/*
 * Steps through a sprite array at the SpriteFX frame rate using an RSG PromiseTimer, firing the
 * SpriteFX frame events on each frame. PlayingPromise resolves one frame after the last sprite.
 * Time advances only through Update, so Pause works by skipping those updates, and Terminate
 * cancels the pending wait.
 */
using Assets.CodeBase.View.Components;
using RSG;
using UnityEngine;
using IPromise = RSG.IPromise;

namespace View.Components.VisualFx.SpritePlayers
{
    public class PromiseSpriteFramePlayer : ISpriteFramePlayer
    {
        public Promise PlayingPromise { get; private set; }

        readonly SpriteFX.FrameAndEvent[] _frameEvents;
        readonly Sprite[] _sprites;
        readonly SpriteFX _spriteFx;
        PromiseTimer _frameTimer;
        int _frameIndex;
        bool _paused;
        IPromise _tickPromise;

        public PromiseSpriteFramePlayer(Sprite[] sprites, SpriteFX spriteFx)
        {
            _sprites = sprites;
            _spriteFx = spriteFx;
            PlayingPromise = new Promise();
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Resume()
        {
            _paused = false;
        }

        public void Terminate()
        {
            _frameTimer?.Cancel(_tickPromise);
            _tickPromise = null;
            _frameTimer = null;
            PlayingPromise = null;
        }

        public void Update(float deltaTime)
        {
            if (_paused)
                return;

            _frameTimer?.Update(deltaTime);
        }

        public void RunChangeSpriteTimer()
        {
            // Example: 3 sprites at FPS 10 appear at 0.1, 0.2 and 0.3 seconds, and PlayingPromise
            // resolves at 0.4.
            var frameTime = (1f / _spriteFx.FPS);
            // Each frame gets a new timer with a single wait, whose completion schedules the next
            // frame.
            _frameTimer = new PromiseTimer();
            _tickPromise = _frameTimer.WaitFor(frameTime).Then(() =>
            {
                _spriteFx.SetSprite(_sprites[_frameIndex]);
                CallFrameEvents(_frameIndex);
                _frameIndex++;
                if (_frameIndex < _sprites.Length)
                {
                    RunChangeSpriteTimer();
                }
                else
                {
                    // The last sprite stays up for one full frame before the promise resolves.
                    RunFinalSpriteTimer(frameTime);
                }
            });
        }
        void RunFinalSpriteTimer(float frameTime)
        {
            _frameTimer = new PromiseTimer();
            _tickPromise = _frameTimer.WaitFor(frameTime).Then(() =>
            {
                PlayingPromise.Resolve();
                _tickPromise = null;
                _frameTimer = null;
            });
        }

        void CallFrameEvents(int frameIndex)
        {
            // Events are read from the live SpriteFX list on every frame, so pauses added between
            // rounds take effect.
            for (int i = 0; i < _spriteFx.FrameEvents.Count; i++)
            {
                var frameEvent = _spriteFx.FrameEvents[i];
                if (frameEvent.FrameIndex == frameIndex)
                    frameEvent.Event.Invoke();
            }
        }
    }
}
