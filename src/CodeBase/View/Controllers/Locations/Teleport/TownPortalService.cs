/*
 * Handles both legs of a town-portal trip. Teleport fully heals the player, stores the active
 * scene name and the given position as the return point in progress, saves the game, then enters
 * the blackout state to load the target scene. TeleportBack reads the stored point, clears it, and
 * loads that scene and position through the same blackout state. The cleared data is what
 * TownPortalBack checks to decide whether to show itself.
 */
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay;
using Data.Services;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CodeBase.View.Controllers.Locations.Teleport
{
    public class TownPortalService : ITownPortalService
    {
        private readonly ISaveGameService _saveGameService;
        private readonly IProgressService _progressService;
        private readonly GameStateMachine _gameStateMachine;

        public TownPortalService(GameStateMachine gameStateMachine, ISaveGameService saveGameService,
            IProgressService progressService)
        {
            _progressService = progressService;
            _saveGameService = saveGameService;
            _gameStateMachine = gameStateMachine;
        }

        public void Teleport(string toLevel, Vector3 from)
        {
            Player.Get.RestoreFullHp();
            UpdateTownPortalProgressData(from);
            // Saving happens after the return point is written, so the saved progress includes it.
            _saveGameService.SaveAtCurrentPosition();
            _gameStateMachine.Enter<BlackoutState, LoadSceneConfig>(new LoadSceneConfig(toLevel, true, false));
        }

        public void TeleportBack()
        {
            // Expects TownPortalData to be set, which TownPortalBack checks before calling.
            PositionOnLevel to = _progressService.Progress.World.TownPortalData.PositionOnLevel;
            _progressService.Progress.World.TownPortalData = null;
            _gameStateMachine.Enter<BlackoutState, LoadSceneConfig>(new LoadSceneConfig(to, false, true));
        }

        private void UpdateTownPortalProgressData(Vector3 from)
        {
            _progressService.Progress.World.TownPortalData =
                new CodeBase.Data.World.TownPortalData
                {
                    PositionOnLevel = new PositionOnLevel(
                        SceneManager.GetActiveScene().name, from.AsVectorData())
                };
        }
    }
}
