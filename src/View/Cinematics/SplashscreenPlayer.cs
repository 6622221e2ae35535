/*
 * Plays a list of splash video clips one after another, then enters MainMenuState. Each clip is
 * prepared first and only starts playing once preparation completes. Both the end of a clip and an
 * Escape or Space press move on to the next clip. With two clips: Start plays index 0, the next
 * advance plays index 1, and the advance after that finds the index equal to the count and opens
 * the main menu. An empty list goes straight to the menu on Start.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Sound;
using UnityEngine;
using UnityEngine.Video;
using Zenject;

namespace View.Cinematics
{
    public class SplashscreenPlayer : ControllerBase
    {
        public List<VideoClip> VideoClips;
        public VideoPlayer VideoPlayer;

        private GameStateMachine _stateMachine;
        private MusicService _musicService;
        private AmbientService _ambientService;
        /// <summary>
        /// Becomes true only once every clip has been used, so key presses after that point do
        /// nothing.
        /// </summary>
        private bool _introSkipped;
        /// <summary>
        /// Index of the next clip to play; it is advanced as soon as a clip is queued.
        /// </summary>
        private int _currentVideoIndex;

        [Inject]
        public void Construct(GameStateMachine stateMachine, MusicService musicService, AmbientService ambientService)
        {
            _ambientService = ambientService;
            _musicService = musicService;
            _stateMachine = stateMachine;
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Each time a clip finishes, playback advances to the next clip or leaves for the
            // menu.
            VideoPlayer.loopPointReached += _ => TryPlaySplashscreen();
        }

        protected override void OnStart()
        {
            base.OnStart();

            Cursor.visible = false;

            _musicService.Mute();
            _ambientService.Mute();

            TryPlaySplashscreen();
        }

        public override void Update()
        {
            base.Update();

            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                if (!_introSkipped)
                {
                    VideoPlayer.Stop();
                    // A skip moves on to the next clip only; it does not jump to the menu while
                    // clips remain.
                    TryPlaySplashscreen();
                }
            }
        }

        /// <summary>
        /// Plays the next clip if one remains; otherwise restores the cursor and changes state.
        /// </summary>
        private void TryPlaySplashscreen()
        {
            if (TryPlayNextVideo())
                return;

            _introSkipped = true;

            Cursor.visible = true;
            _stateMachine.Enter<MainMenuState>();
        }

        private bool TryPlayNextVideo()
        {
            if (_currentVideoIndex >= VideoClips.Count)
                return false;

            VideoPlayer.clip = VideoClips[_currentVideoIndex];
            // The handler is subscribed for each preparation and removed in VideoPrepared, so it
            // runs once per clip.
            VideoPlayer.prepareCompleted += VideoPrepared;
            VideoPlayer.Prepare();

            _currentVideoIndex++;

            return true;
        }

        /// <summary>
        /// Unsubscribes before playing, so a later Prepare call does not trigger this handler
        /// twice.
        /// </summary>
        private void VideoPrepared(VideoPlayer videoPlayer)
        {
            VideoPlayer.prepareCompleted -= VideoPrepared;
            videoPlayer.Play();
        }
    }
}
