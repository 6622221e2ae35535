/*
 * Portal variant of the save-menu interactor that opens SavePointMenu with its id and TownPortal.
 * It treats SavePointMenu, LevelUp and Respec as one group of windows. While Active and the hero
 * is too far, it closes whichever of them are open and enters PlayingState. When one of them
 * closes, it clears Active and returns to PlayingState only if none of the three is still open.
 * Disabling also clears Active.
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
    public class TeleportInteractor : SaveMenuInteractor
    {
        public TownPortal TownPortal;
        
        protected override void OnEnabled()
        {
            base.OnEnabled();
            WindowService.OnClosed += Deactivate;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            // Clearing Active on disable stops a re-enabled portal from acting on a click made
            // before it was disabled.
            Active = false;
            WindowService.OnClosed -= Deactivate;
        }

        private void Deactivate(WindowTypeId window)
        {
            // Example: closing LevelUp while SavePointMenu is still open keeps Active and the
            // current state; closing the last open one of the three returns to PlayingState.
            if (Active && AnySavePointWindow(window) && !ActiveSavePointWindow())
            {
                Active = false;
                _gameplayStateMachine.Enter<PlayingState>();
            }
        }

        protected override void ProcessClick()
        {
            base.ProcessClick();

            // If the menu is already open, the click only sets Active through base.ProcessClick.
            if (!WindowService.IsOpened(WindowTypeId.SavePointMenu))
            {
                _gameplayStateMachine.Enter<SavePointState>();
                WindowService.Open(WindowTypeId.SavePointMenu, new SavePointInfo
                {
                    Id = _uniqueId.Id,
                    TownPortal = TownPortal,
                });
            }
        }

        public override void Update()
        {
            base.Update();
            CloseWhenHeroTooFar();
        }

        private void CloseWhenHeroTooFar()
        {
            if (!Active)
                return;
            
            // Active is not cleared here; Deactivate clears it if closing a window raises
            // OnClosed. PlayingState is entered even when none of the three windows was open.
            if (IsPlayerTooFar())
            {
                if(WindowService.IsOpened(WindowTypeId.SavePointMenu))
                    WindowService.Close(WindowTypeId.SavePointMenu);
                
                if(WindowService.IsOpened(WindowTypeId.LevelUp))
                    WindowService.Close(WindowTypeId.LevelUp);

                if(WindowService.IsOpened(WindowTypeId.Respec))
                    WindowService.Close(WindowTypeId.Respec);
                
                _gameplayStateMachine.Enter<PlayingState>();
            }
        }

        private bool ActiveSavePointWindow() => 
            WindowService.IsOpened(WindowTypeId.SavePointMenu) || WindowService.IsOpened(WindowTypeId.LevelUp) || WindowService.IsOpened(WindowTypeId.Respec);
        
        private bool AnySavePointWindow(WindowTypeId window) =>
            window == WindowTypeId.SavePointMenu || window == WindowTypeId.LevelUp || window == WindowTypeId.Respec;
    }
}
