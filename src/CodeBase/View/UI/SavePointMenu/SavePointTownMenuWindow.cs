/*
 * Runs the town version of the save point menu, whose payload is the TownPortalBack used for the
 * return trip. OnStart plays the open sound, enables Respec when the player holds the respec
 * stone, and enables Travel Back only when world progress holds town portal data. It then
 * subscribes the buttons, and OnDestroying plays the close sound and unsubscribes them. Each
 * handler finishes in Leave, which puts the gameplay state back to PlayingState and closes this
 * window.
 */
using CodeBase.View.Controllers.Locations.Teleport;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.SavePointMenu
{
    public class SavePointTownMenuWindow : PayloadedWindow<TownPortalBack>
    {
        public Button CloseButton;
        /// <summary>
        /// Lets data serialized under the name TravelButton load into this field.
        /// </summary>
        [FormerlySerializedAs("TravelButton")]
        public Button TravelBackButton;
        public Button LevelUpButton;
        public Button RespecButton;
        
        private IWindowService _windowService;
        private TownPortalBack _townPortalBack;
        private Assets.CodeBase.Sound.ISoundService _sounds;
        private Assets.CodeBase.Infrastructure.GameplayStates.GameplayStateMachine _gameplayStateMachine;
        private IProgressService _progressService;

        [Inject]
        private void Construct(IWindowService windowService, Assets.CodeBase.Sound.ISoundService sounds, Assets.CodeBase.Infrastructure.GameplayStates.GameplayStateMachine gameplayStateMachine, IProgressService progressService)
        {
            _sounds = sounds;
            _windowService = windowService;
            _gameplayStateMachine = gameplayStateMachine;
            _progressService = progressService;
        }

        public override void Set(TownPortalBack townPortalBack)
        {
            _townPortalBack = townPortalBack;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _sounds.SoundUI.Play(global::Sound.GeneralSoundClip.OpenWoundMenu);

            // Only ever turns Respec on; without the respec stone the button keeps its existing
            // state.
            if (Player.Inventory.Contains(Assets.CodeBase.StaticData.EntityIds.ItemPrototypeId.RespecStone))
            {
                RespecButton.interactable = true;
            }

            // Recomputed on every start from current progress, so the button follows whether
            // TownPortalData is present.
            TravelBackButton.interactable = _progressService.Progress.World.TownPortalData != null;
            TravelBackButton.onClick.AddListener(OnTravelBackClicked);
            LevelUpButton.onClick.AddListener(OnLevelUpClicked);
            RespecButton.onClick.AddListener(OnRespecClicked);
            CloseButton.onClick.AddListener(OnCloseClicked);
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            _sounds.SoundUI.Play(global::Sound.GeneralSoundClip.CloseWoundMenu);
            TravelBackButton.onClick.RemoveListener(OnTravelBackClicked);
            LevelUpButton.onClick.RemoveListener(OnLevelUpClicked);
            RespecButton.onClick.RemoveListener(OnRespecClicked);
            CloseButton.onClick.RemoveListener(OnCloseClicked);
        }

        private void OnTravelBackClicked()
        {
            // Teleports first; Leave then restores PlayingState and closes the window.
            _townPortalBack.Teleport();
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
