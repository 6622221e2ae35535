/*
 * Plays the intro video with timed subtitles and then moves the game into LoadProgressState. Awake
 * subscribes to the video's end event and creates a subtitle player from the config and settings.
 * Start hides the cursor, mutes music and ambient sound, and starts the subtitles. Each frame,
 * Update feeds the video time to the subtitle player, and Escape or Space skips the video. The
 * natural end and the skip both go through EnterLoadProgress.
 */
using Assets.CodeBase.View.Controllers;
using CodeBase.View.UI.Cinematics.Subtitles;
using CodeBase.Settings;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Sound;
using TMPro;
using UnityEngine;
using UnityEngine.Video;
using Zenject;

namespace View.Cinematics
{
    public class IntroPlayer : ControllerBase
    {
        public VideoPlayer VideoPlayer;
        public SubtitlesConfig SubtitlesConfig;
        public TextMeshProUGUI SubtitleText;

        private GameStateMachine _stateMachine;
        private MusicService _musicService;
        private AmbientService _ambientService;
        private SubtitlePlayer _subtitlePlayer;
        /// <summary>
        /// Set by EnterLoadProgress. Stops a second key press from stopping the video and entering
        /// the state again.
        /// </summary>
        private bool _introSkipped;
        private ISettings _settings;

        [Inject]
        public void Construct(GameStateMachine stateMachine, MusicService musicService, AmbientService ambientService, ISettings settings)
        {
            _ambientService = ambientService;
            _musicService = musicService;
            _stateMachine = stateMachine;
            _settings = settings;
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Reaching the end of the video takes the same exit path as skipping it.
            VideoPlayer.loopPointReached += _ => EnterLoadProgress();

            _subtitlePlayer = SubtitlePlayer.FromConfig(SubtitlesConfig, _settings);
            // Whenever the subtitle player reports new text, it is written straight into
            // SubtitleText.
            _subtitlePlayer.Updated += UpdateSubtitles;
        }

        protected override void OnStart()
        {
            base.OnStart();

            Cursor.visible = false;

            _musicService.Mute();
            _ambientService.Mute();

            _subtitlePlayer.Play();
            // Clears the subtitle label so no placeholder text shows before the first cue.
            UpdateSubtitles(null);
        }

        public override void Update()
        {
            base.Update();

            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                if (!_introSkipped)
                {
                    VideoPlayer.Stop();
                    EnterLoadProgress();
                }
            }
            // Drives subtitle timing from the video's own playback position rather than from
            // elapsed frame time.
            _subtitlePlayer.Update((float) VideoPlayer.time);
        }

        private void UpdateSubtitles(string localizedText) =>
            SubtitleText.text = localizedText;

        /// <summary>
        /// Shared exit: marks the intro as done, cleans up the subtitle player, shows the cursor
        /// again, then switches the game state.
        /// </summary>
        private void EnterLoadProgress()
        {
            _introSkipped = true;
            _subtitlePlayer.CleanUp();

            Cursor.visible = true;
            _stateMachine.Enter<LoadProgressState>();
        }
    }
}
