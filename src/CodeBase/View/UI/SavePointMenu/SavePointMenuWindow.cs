/*
 * Runs the menu shown at a save point, taking its SavePointInfo payload through Set. OnStart plays
 * the open sound, sets Travel and Respec availability from the active scene and the player's
 * inventory, and subscribes each button. OnDestroying plays the close sound and removes the same
 * handlers. Every button handler ends in Leave, which returns the gameplay state machine to
 * PlayingState and closes this window, so choosing Level Up or Respec swaps to the next window
 * instead of stacking over this one.
 */
using System;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Infrastructure.States.GameplayStates;
using Sound;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using View.SceneText;
using Zenject;

namespace CodeBase.View.UI.SavePointMenu
{
    public class SavePointMenuWindow : PayloadedWindow<SavePointInfo>
    {
        /// <summary>
        /// Scene names compared against the active scene's name; in either of these scenes the
        /// Travel button is disabled.
        /// </summary>
        private const string Challenge = "challenge";
        private const string Town = "town";
        
        public Button CloseButton;
        public Button SaveButton;
        public Button TravelButton;
        public Button LevelUpButton;
        public Button RespecButton;
        
        private IWindowService _windowService;
        private SavePointInfo _savePointInfo;
        private Assets.CodeBase.Sound.ISoundService _sounds;
        private GameplayStateMachine _gameplayStateMachine;
        private ISaveGameService _saveGameService;
        private SceneTextMaker _sceneTextMaker;

        [Inject]
        private void Construct(IWindowService windowService, Assets.CodeBase.Sound.ISoundService sounds, GameplayStateMachine gameplayStateMachine, ISaveGameService saveGameService, SceneTextMaker sceneTextMaker)
        {
            _windowService = windowService;
            _sounds = sounds;
            _gameplayStateMachine = gameplayStateMachine;
            _saveGameService = saveGameService;
            _sceneTextMaker = sceneTextMaker;
        }

        public override void Set(SavePointInfo savePointInfo)
        {
            _savePointInfo = savePointInfo;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _sounds.SoundUI.Play(GeneralSoundClip.OpenWoundMenu);
      
            string sceneName = SceneManager.GetActiveScene().name;

            // Only this branch changes TravelButton here, so in any other scene it keeps whatever
            // interactable state it already has.
            if (sceneName is Challenge or Town)
            {
                TravelButton.interactable = false;
            }

            // Respec is only ever switched on here; without the item the button keeps its existing
            // state.
            if (Player.Inventory.Contains(ItemPrototypeId.RespecStone))
            {
                RespecButton.interactable = true;
            }
            
            SaveButton.onClick.AddListener(OnSaveClicked);
            TravelButton.onClick.AddListener(OnTravelClicked);
            LevelUpButton.onClick.AddListener(OnLevelUpClicked);
            RespecButton.onClick.AddListener(OnRespecClicked);
            CloseButton.onClick.AddListener(OnCloseClicked);
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            _sounds.SoundUI.Play(GeneralSoundClip.CloseWoundMenu);
            SaveButton.onClick.RemoveListener(OnSaveClicked);
            TravelButton.onClick.RemoveListener(OnTravelClicked);
            LevelUpButton.onClick.RemoveListener(OnLevelUpClicked);
            RespecButton.onClick.RemoveListener(OnRespecClicked);
            CloseButton.onClick.RemoveListener(OnCloseClicked);
        }

        private void OnSaveClicked()
        {
            // Written before the save is started, so the respawn point is already in place when
            // SaveAtCurrentPosition runs.
            Player.GameData.World.LastRespawnPointId = _savePointInfo.Id;

            // The confirmation sound and message run in the Done callback, while Leave below runs
            // straight away, so the window may already be closed when the confirmation appears.
            _saveGameService.SaveAtCurrentPosition().Done(() =>
                {
                    _sounds.SoundUI.Play(GeneralSoundClip.WoundFound);
                    _sceneTextMaker.PlayerMessage("SceneMessag/Saved".LocalizeOrWarnAndUseTerm(), Assets.CodeBase.Common.Colors.LightGreen);
                    Debug.Log("SAVED");
                });

            Leave();
        }

        private void OnTravelClicked()
        {
            // Enters PlayingState before teleporting; Leave then enters PlayingState again and
            // closes the window.
            _gameplayStateMachine.Enter<PlayingState>();
            _savePointInfo.TownPortal.Teleport();
            Leave();
        }

        private void OnLevelUpClicked()
        {
            _windowService.Open(WindowTypeId.LevelUp);
            Leave();
        }

        private void OnRespecClicked()
        {
            _windowService.Open(WindowTypeId.Respec);
            Leave();
        }

        private void OnCloseClicked()
        {
            Leave();
        }

        private void Leave()
        {
            _gameplayStateMachine.Enter<PlayingState>();
            _windowService.Close(Type);
        }
    }
}
