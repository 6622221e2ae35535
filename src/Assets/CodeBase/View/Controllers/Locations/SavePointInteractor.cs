/*
 * Opens the save menu from a clicked object and closes it when the hero walks away. A click passes
 * the dialog, battle, death and x-distance checks. If SaveMenu is not open, it then enters
 * SavePointState and opens that window with this object's UniqueId; in either case it sets Active.
 * While Active, Update returns to PlayingState and closes the window once the hero is too far.
 * OnClosed for SaveMenu clears Active, and that subscription is held only while enabled.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Infrastructure.States.GameplayStates;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Infrastructure.Identifiers;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class SavePointInteractor : ControllerBase, IPointerClickHandler
    {
        public float ActiveDistanceToPlayer = 2;
        public Canvas InteractorCanvas;

        private IWindowService _windowService;
        private HeroController _hero;
        private SceneTextMaker _sceneTextMaker;
        private Battle _battle;
        private ISoundService _sounds;
        private GameplayStateMachine _gameplayStateMachine;
        private string _id;
        
        /// <summary>
        /// True from an accepted click until SaveMenu closes; it gates the distance check in
        /// Update.
        /// </summary>
        private bool Active { get; set; }

        [Inject]
        private void Construct(IWindowService windowService, Battle battle, HeroController hero, SceneTextMaker sceneTextMaker, CameraController cameraController, ISoundService sounds, LocationContainer location, IProgressService progressService, GameplayStateMachine gameplayStateMachine)
        {
            _sceneTextMaker = sceneTextMaker;
            _hero = hero;
            _battle = battle;
            _windowService = windowService;
            _sounds = sounds;
            _gameplayStateMachine = gameplayStateMachine;
        }
        
        protected override void OnAwake()
        {
            base.OnAwake();

            // Falls back to a child canvas when none was assigned in the inspector.
            if (!InteractorCanvas)
                InteractorCanvas = GetComponentInChildren<Canvas>();
            
            _id = GetComponent<UniqueId>().Id;
        }
        
        protected override void OnEnabled()
        {
            base.OnEnabled();
            // Paired with the removal in OnDisabled, so a disabled object stops reacting to window
            // closes.
            _windowService.OnClosed += Deactivate;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            _windowService.OnClosed -= Deactivate;
        }

        private void Deactivate(WindowTypeId window)
        {
            if (Active && window == WindowTypeId.SaveMenu)
                Active = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Game.HasActiveDialog || _battle.HasBegan || Player.IsDead)
                return;
            
            if (IsPlayerTooFar())
            {
                _sounds.SoundUI.Play(GeneralSoundClip.TooFar);
                _sceneTextMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(), Color.red, transform.position);
                return;
            }

            if (!_windowService.IsOpened(WindowTypeId.SaveMenu))
            {
                _gameplayStateMachine.Enter<SavePointState>();
                _windowService.Open(WindowTypeId.SaveMenu, new SavePointInfo
                {
                    Id = _id,
                });
            }

            // Set even if the menu was already open, so walking away also closes a menu that was
            // opened earlier.
            Active = true;
        }

        public override void Update()
        {
            base.Update();
            CloseWhenHeroTooFar();
            InteractorCanvas.enabled = !_battle.HasBegan;
        }

        private void CloseWhenHeroTooFar()
        {
            if (!Active)
                return;
            
            // Acts only while the menu is open, so once it is closed this check stays idle until
            // Deactivate clears Active.
            if (IsPlayerTooFar() && _windowService.IsOpened(WindowTypeId.SaveMenu))
            {
                _gameplayStateMachine.Enter<PlayingState>();
                _windowService.Close(WindowTypeId.SaveMenu);
            }
        }

        private bool IsPlayerTooFar()
        {
            // Horizontal distance only; with the default 2, a hero 2.0 units away is already too
            // far.
            return transform.position.XDistanceTo(_hero.WorldPosition) >= ActiveDistanceToPlayer;
        }
    }
}
