/*
 * Each pass hands a sprite array to a new SpriteFramePlayer, which Update advances by the frame
 * time; when its PlayingPromise completes, PassPlayed starts the next looping pass or calls
 * Finish. Play and Terminate first go through StopPlayback, which ends the current player, drops
 * the pending callback uncalled and cancels a running fade with its colour restored. Finish
 * releases the callback before raising Finished and calling it, so a handler that replays the
 * effect keeps its new callback. Both run as the fade begins, not when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using View.Components.VisualFx;
using View.Components.VisualFx.SpritePlayers;

namespace Assets.CodeBase.View.Components
{
    /// <summary>
    /// Plays OnSprites once at FPS frames a second; when Looping, goes on with LoopingSprites (or
    /// OnSprites when there are none) until stopped. At the end the last frame stays when
    /// LeaveLastFrame, else it fades out (LastFrameFadeTime after LastFrameFadeDelay) and the
    /// initial sprite (LeaveInitialSprite) or none is shown.
    /// </summary>
    public class SpriteFX : VisualFx
    {
        [Serializable]
        public class FrameAndEvent
        {
            public int FrameIndex;
            public UnityEvent Event = new UnityEvent();
            public bool IsPauseEvent;
        }

        public SpriteRenderer SpriteRenderer;
        public Sprite[] OnSprites = new Sprite[0];
        public Sprite[] LoopingSprites = new Sprite[0];
        public float FPS = 12;
        public bool Looping;
        public bool PlayOnAwake;
        public bool LeaveLastFrame;
        public bool LeaveInitialSprite;
        public float LastFrameFadeTime;
        public float LastFrameFadeDelay;
        public List<FrameAndEvent> FrameEvents = new List<FrameAndEvent>();

        /// <summary>
        /// Callback of the latest Play; taken exactly once by Finish, or dropped by StopPlayback.
        /// </summary>
        Action _afterPlayed;
        LTDescr _fade;
        /// <summary>
        /// Colour before the fade, put back when the fade completes or is cancelled so a replay is
        /// not left transparent.
        /// </summary>
        Color _colorBeforeFade;

        public event Action Finished;

        public Sprite InitialSprite { get; set; }
        public ISpriteFramePlayer SpriteFramePlayer { get; private set; }
        public bool IsPlaying { get; private set; }
        /// <summary>
        /// OnSprites only, so LoopingSprites count toward neither this nor Duration.
        /// </summary>
        public int TotalFrameCount => OnSprites.Length;

        /// <summary>
        /// Frames over FPS: 12 frames at FPS 12 last 1 s, and setting Duration to 0.5 makes FPS 24.
        /// </summary>
        public float Duration
        {
            get => TotalFrameCount / FPS;
            set => FPS = TotalFrameCount / value;
        }

        /// <summary>
        /// Play actually starts in OnEnabled, so the effect replays each time its object is
        /// enabled.
        /// </summary>
        public override bool IsPlayedOnAwake { get => PlayOnAwake; set => PlayOnAwake = value; }

        public virtual Color Color
        {
            get { return SpriteRenderer.color; }
            set { SpriteRenderer.color = value; }
        }

        public virtual int Order
        {
            get { return SpriteRenderer.sortingOrder; }
            set { SpriteRenderer.sortingOrder = value; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            if (!SpriteRenderer)
                SpriteRenderer = GetComponent<SpriteRenderer>();

            // A UI effect has no renderer; it records its initial sprite itself.
            if (SpriteRenderer)
                InitialSprite = SpriteRenderer.sprite;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            if (PlayOnAwake)
                Play();
        }

        public override void Update()
        {
            base.Update();
            // Time.deltaTime follows Time.timeScale, so a timeScale of 0 holds the current frame.
            SpriteFramePlayer?.Update(Time.deltaTime);
        }

        public virtual void SetSprite(Sprite sprite)
        {
            SpriteRenderer.sprite = sprite;
        }

        /// <summary>
        /// Throws on an empty OnSprites, as SetLastFrame does.
        /// </summary>
        public void SetFirstFrame() => SetSprite(OnSprites[0]);

        public void SetLastFrame() => SetSprite(OnSprites[OnSprites.Length - 1]);

        public void Play(Vector2 worldPosition, Action afterPlayed = null) => Play(worldPosition, true, afterPlayed);

        /// <summary>
        /// Restarts from the first OnSprites frame even mid-play; an earlier callback never runs.
        /// </summary>
        public override void Play(Action afterPlayed = null)
        {
            // Comes before storing afterPlayed, since StopPlayback clears it.
            StopPlayback();
            _afterPlayed = afterPlayed;
            IsPlaying = true;
            PlayPass(OnSprites);
        }

        /// <summary>
        /// afterPlayed runs once this effect and every SpriteFX under it have finished.
        /// </summary>
        public override void PlayWithChildren(Action afterPlayed = null)
        {
            // Includes this effect itself, since GetComponentsInChildren also searches its own
            // object.
            var fxes = GetComponentsInChildren<SpriteFX>();
            // Set to the full count before any Play, so an effect that finishes inside its own
            // Play still counts right; three effects call afterPlayed on the third finish. A
            // looping one finishes only when stopped, and one replayed or terminated elsewhere
            // never reports.
            var left = fxes.Length;
            foreach (var fx in fxes)
            {
                fx.Play(() =>
                {
                    left--;
                    if (left == 0)
                        afterPlayed?.Invoke();
                });
            }
        }

        /// <summary>
        /// Ends the playing of this effect and the ones under it at once, as if they had finished.
        /// </summary>
        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            foreach (var fx in GetComponentsInChildren<SpriteFX>())
            {
                if (!fx.IsPlaying)
                    continue;
                fx.SpriteFramePlayer?.Terminate();
                // Finish raises each effect's Finished and own callback, so a pending
                // PlayWithChildren count is met too.
                fx.Finish();
            }

            // Runs at once, before any fades end, and even when nothing was playing.
            afterPlayed?.Invoke();
        }

        /// <summary>
        /// Stops without finishing: afterPlayed and Finished are not called.
        /// </summary>
        public override void Terminate(bool leaveSprite = false, bool resetToInitialSprite = false)
        {
            StopPlayback();
            // resetToInitialSprite wins over leaveSprite; with neither set the renderer shows no
            // sprite.
            if (resetToInitialSprite)
                SetSprite(InitialSprite);
            else if (!leaveSprite)
                SetSprite(null);
        }

        void PlayPass(Sprite[] sprites)
        {
            // Nothing to show: finish at once, so even a Looping effect with empty OnSprites ends
            // here.
            if (sprites.Length == 0)
            {
                Finish();
                return;
            }

            var player = new SpriteFramePlayer(sprites, this);
            SpriteFramePlayer = player;
            player.PlayingPromise.Done(PassPlayed);
            player.RunChangeSpriteTimer();
        }

        void PassPlayed()
        {
            if (Looping)
            {
                // E.g. 4 intro frames and 6 looping ones: the 4 play once, then the 6 repeat until
                // stopped.
                PlayPass(LoopingSprites.Length > 0 ? LoopingSprites : OnSprites);
                return;
            }

            Finish();
        }

        void Finish()
        {
            SpriteFramePlayer = null;
            IsPlaying = false;

            if (!LeaveLastFrame)
            {
                if (LastFrameFadeTime > 0)
                    FadeLastFrame();
                else
                    ClearSprite();
            }

            var afterPlayed = _afterPlayed;
            _afterPlayed = null;
            Finished?.Invoke();
            afterPlayed?.Invoke();
        }

        void FadeLastFrame()
        {
            _colorBeforeFade = Color;
            var color = _colorBeforeFade;
            // Only alpha moves, from its current value to 0; RGB stay as captured.
            _fade = LeanTween.value(gameObject, alpha => Color = new Color(color.r, color.g, color.b, alpha), color.a, 0f, LastFrameFadeTime)
                .setDelay(LastFrameFadeDelay)
                .setOnComplete(() =>
                {
                    _fade = null;
                    Color = _colorBeforeFade;
                    ClearSprite();
                });
        }

        void ClearSprite() => SetSprite(LeaveInitialSprite ? InitialSprite : null);

        void StopPlayback()
        {
            SpriteFramePlayer?.Terminate();
            SpriteFramePlayer = null;
            IsPlaying = false;
            _afterPlayed = null;

            // A fade left from the last Finish is cut short and its colour restored before
            // anything new plays.
            if (_fade != null)
            {
                LeanTween.cancel(_fade.id);
                _fade = null;
                Color = _colorBeforeFade;
            }
        }
    }
}
