/*
 * Loads the current profile's save and hands off to scene loading. Enter shows the loading curtain
 * and mutes sound. It then waits one second and runs a promise chain: read or create progress,
 * migrate it, install it as the live progress and player, restore serialized entities, add
 * equipped item stats, and build a scene config from the saved position. Each step passes the same
 * ProgressData along, so order matters: migration precedes Player.Init, and item stats follow it.
 * The curtain is hidden only in Exit.
 */
using Common;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.View.Controllers;
using Data.Services;
using Assets.CodeBase.Gameplay;
using Assets.Plugins.States;
using RSG;
using Sound;
using CodeBase.Data.Migration;
using CodeBase.Data.Services;
using Infrastructure.EntitySerialization;

namespace Infrastructure.States.GameStates
{
    public class LoadProgressState : IGameState, IState
    {
        private readonly GameStateMachine _gameStateMachine;
        private readonly IProgressService _progressService;
        private readonly LoadingCurtain _loadingCurtain;
        private readonly IReadWriteProgressService _readWriteProgressService;
        private readonly MusicService _musicService;
        private readonly ICurrentProfileService _currentProfile;
        private readonly IEntitySerializationService _entitySerializationService;
        private readonly AmbientService _ambientService;
        private IProgressMigrationService _migrationService;

        public LoadProgressState(GameStateMachine gameStateMachine, IProgressService progressService,
            IReadWriteProgressService readWriteProgressService, LoadingCurtain loadingCurtain, MusicService musicService,
            ICurrentProfileService currentProfile, IEntitySerializationService entitySerializationService,
            IProgressMigrationService migrationService, AmbientService ambientService)
        {
            _migrationService = migrationService;
            _musicService = musicService;
            _currentProfile = currentProfile;
            _entitySerializationService = entitySerializationService;
            _ambientService = ambientService;
            _gameStateMachine = gameStateMachine;
            _progressService = progressService;
            _loadingCurtain = loadingCurtain;
            _readWriteProgressService = readWriteProgressService;
        }

        public void Enter()
        {
            _loadingCurtain.ShowDefault();
            _musicService.Mute();
            _ambientService.Mute();
            
            // Done closes the chain, so a failure in any step skips the remaining ones and
            // LoadSceneState is not entered, leaving the curtain up.
            Delay.WithCoroutineFor(1f)
                .Then(() => _readWriteProgressService.ReadOrInitialize(_currentProfile.Value))
                .Then(MigrateProgress)
                .Then(SetProgress)
                .Then(LoadEffects)
                .Then(RefreshItemAffections)
                .Then(FetchSceneConfig)
                .Done(EnterLoadSceneState);
        }

        /// <summary>
        /// Adds stats for every occupied gear slot and skips empty ones. It relies on Player.Init
        /// having run in SetProgress, since it writes through Player.Get.
        /// </summary>
        private static IPromise<ProgressData> RefreshItemAffections(ProgressData progress)
        {
            foreach (GearSlot slot in progress.GearData.Slots)
            {
                if (slot.Item != null)
                    Player.Get.Stats.AddItemStats(slot.Item);
            }
            return Promise<ProgressData>.Resolved(progress);
        }

        private IPromise<ProgressData> MigrateProgress(ProgressData progress)
        {
            // Migrate changes the progress object in place; the same instance is then passed on.
            _migrationService.Migrate(progress);
            return Promise<ProgressData>.Resolved(progress);
        }

        private IPromise<ProgressData> SetProgress(ProgressData progress)
        {
            // Progress is assigned before Player.Init reads it back, so the player is built from
            // the migrated data.
            _progressService.Progress = progress;
            Player.Init(_progressService.Progress);
            return Promise<ProgressData>.Resolved(progress);
        }

        private IPromise<ProgressData> LoadEffects(ProgressData progress)
        {
            _entitySerializationService.LoadProgress(progress);
            return Promise<ProgressData>.Resolved(progress);
        }

        /// <summary>
        /// Reads the saved position through the progress service, not from its argument.
        /// </summary>
        private IPromise<LoadSceneConfig> FetchSceneConfig(ProgressData progress) => 
            Promise<LoadSceneConfig>.Resolved(new LoadSceneConfig(_progressService.Progress.World.PositionOnLevel));

        /// <summary>
        /// FromProgressLoad copies position and UseTownPortal and sets the load flag;
        /// FromBackTownPortal is false here anyway.
        /// </summary>
        private void EnterLoadSceneState(LoadSceneConfig sceneConfig) => 
            _gameStateMachine.Enter<LoadSceneState, LoadSceneConfig>(sceneConfig.FromProgressLoad());

        /// <summary>
        /// The curtain shown in Enter stays up through the whole load and is hidden only when the
        /// machine leaves this state.
        /// </summary>
        public void Exit() => 
            _loadingCurtain.Hide();
    }
}
