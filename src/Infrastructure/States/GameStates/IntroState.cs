/*
 * Decides at startup whether to play the intro. If the current profile already has saved progress,
 * it goes straight to LoadProgressState; otherwise it loads the Intro scene.
 */
using Data.Services;
using Assets.Plugins.States;

namespace Infrastructure.States.GameStates
{
    public class IntroState : IGameState, IState
    {
        private const string IntroSceneName = "Intro";

        private readonly IReadWriteProgressService _progressService;
        private readonly GameStateMachine _stateMachine;
        private readonly SceneLoader _sceneLoader;
        private readonly CodeBase.Data.Services.ICurrentProfileService _currentProfile;

        public IntroState(
            IReadWriteProgressService progressService,
            GameStateMachine gameStateMachine,
            SceneLoader sceneLoader, CodeBase.Data.Services.ICurrentProfileService currentProfile)
        {
            _progressService = progressService;
            _stateMachine = gameStateMachine;
            _sceneLoader = sceneLoader;
            _currentProfile = currentProfile;
        }

        public void Exit()
        {
        }

        /// <summary>
        /// Any saved progress for the profile counts as having seen the intro; no separate flag is
        /// checked.
        /// </summary>
        bool IntroSeen() => _progressService.HasProgress(_currentProfile.Value);

        public void Enter()
        {
            if (IntroSeen())
            {
                _stateMachine.Enter<LoadProgressState>();
                return;
            }
            
            // The load is not awaited, and Enter returns with the machine still in IntroState.
            _sceneLoader.Load(IntroSceneName);
        }
    }
}
