/*
 * Steps through a sprite array at the SpriteFX frame rate by counting down frame time in Update,
 * firing the SpriteFX frame events on each frame. PlayingPromise resolves one frame after the last
 * sprite. Pause skips the countdown, and Terminate drops the pending action.
 */
using System;
using Assets.CodeBase.View.Components;
using RSG;
using UnityEngine;

namespace View.Components.VisualFx.SpritePlayers
{
    public class SpriteFramePlayer : ISpriteFramePlayer
    {
        public Promise PlayingPromise { get; private set; }

        readonly SpriteFX.FrameAndEvent[] _frameEvents;
        readonly Sprite[] _sprites;
        readonly SpriteFX _spriteFx;
        int _frameIndex;
        Action _frameAction;
        float _frameTimeLeft;
        bool _paused;
        readonly float _frameTime;

        public SpriteFramePlayer(Sprite[] sprites, SpriteFX spriteFx)
        {
            _sprites = sprites;
            _spriteFx = spriteFx;
            PlayingPromise = new Promise();
            _frameTime = (1f / _spriteFx.FPS);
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
            _frameAction = null;
            PlayingPromise = null;
        }

        public void Update(float deltaTime)
        {
            if (_paused)
                return;
            _frameTimeLeft -= deltaTime;

            // The action fires once the time left is within one more update. Example: a frame time
            // of 0.1 plus a fixedDeltaTime of 0.02 gives 0.12; at 0.016 per update, the seventh
            // update leaves 0.008 and fires.
            if (_frameTimeLeft <= deltaTime && _frameAction != null)
                _frameAction();
        }

        public void RunChangeSpriteTimer()
        {
            _frameTimeLeft = (_frameTime + Time.fixedDeltaTime);
            _frameAction = ChangeSpriteAction;
        }

        void ChangeSpriteAction()
        {
            _spriteFx.SetSprite(_sprites[_frameIndex]);
            CallFrameEvents(_frameIndex);
            _frameIndex++;
            if (_frameIndex < _sprites.Length)
                RunChangeSpriteTimer();
            else
                RunFinalSpriteTimer();
        }

        void RunFinalSpriteTimer()
        {
            _frameTimeLeft = (_frameTime + Time.fixedDeltaTime);
            _frameAction = FinalSpriteAction;
        }

        void FinalSpriteAction()
        {
            // Cleared before resolving, so later updates do nothing more.
            _frameAction = null;
            PlayingPromise.Resolve();
        }

        void CallFrameEvents(int frameIndex)
        {
            // Events come from the live SpriteFX list, so events added after construction also
            // fire.
            for (int i = 0; i < _spriteFx.FrameEvents.Count; i++)
            {
                var frameEvent = _spriteFx.FrameEvents[i];
                if (frameEvent.FrameIndex == frameIndex)
                    frameEvent.Event.Invoke();
            }
        }
    }
}
