/*
 * Town variant that opens SavePointTownMenu with its TownPortalBack and saves at the current
 * position on each accepted click while that menu is closed. Whenever the menu is open and the
 * hero is too far on x, Update returns to PlayingState and closes it. OnClosed for that window
 * clears Active, and that subscription is held only while enabled.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Infrastructure.States.GameplayStates;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.View.Controllers.Locations.Teleport;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class TownSavePointInteractor : SaveMenuInteractor
    {
        public TownPortalBack TownPortal;

        private ISaveGameService _saveGameService;

        /// <summary>
        /// A second injected method beside the base Construct; it only supplies the save service
        /// used on click.
        /// </summary>
        [Inject]
        private void Construct(ISaveGameService saveGameService)
        {
            _saveGameService = saveGameService;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            WindowService.OnClosed += Deactivate;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            Active = false;
            WindowService.OnClosed -= Deactivate;
        }

        private void Deactivate(WindowTypeId window)
        {
            if (Active && window == WindowTypeId.SavePointTownMenu)
                Active = false;
        }

        public override void Update()
        {
            base.Update();
            CheckHeroTooFar();
        }

        protected override void ProcessClick()
        {
            base.ProcessClick();

            if (!WindowService.IsOpened(WindowTypeId.SavePointTownMenu))
            {
                _gameplayStateMachine.Enter<SavePointState>();
                WindowService.Open(WindowTypeId.SavePointTownMenu, TownPortal);
                // The save starts right after the menu opens, so every opening of the menu also
                // saves.
                _saveGameService.SaveAtCurrentPosition();
            }
        }

        private void CheckHeroTooFar()
        {
            // Not gated by Active, so it also closes a town menu opened by anything else while the
            // hero is far.
            if (IsPlayerTooFar() && WindowService.IsOpened(WindowTypeId.SavePointTownMenu))
            {
                _gameplayStateMachine.Enter<PlayingState>();
                WindowService.Close(WindowTypeId.SavePointTownMenu);
            }
        }
    }
}
