/*
 * Base for clickable save-menu objects. A click counts only when no dialog is active, no battle
 * has begun, the player is alive and the hero is within ActiveDistanceToPlayer on the x axis; when
 * the hero is too far, a too-far sound and message play. A counted click calls the virtual
 * ProcessClick, which here only sets Active and which subclasses extend to open windows. Each
 * frame it hides its canvas during battle and raises BecameSeen the first time the sprite is
 * visible; Seen is saved per location in PortalsSeen.
 */
using System;
using Assets.CodeBase.Data;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Core.Parallax;
using CodeBase.View.UI.WindowService;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using ModestTree;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using View.Components;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class SaveMenuInteractor : ControllerBase, IPointerClickHandler, ISavedProgress
    {
        /// <summary>
        /// Compared on x only: with 2, a hero 1.9 units away horizontally may use it, while 2.0
        /// counts as too far.
        /// </summary>
        public float ActiveDistanceToPlayer = 2;
        public CheckSpriteVisible VisibleCheck;
        public Canvas Canvas;

        /// <summary>
        /// Protected so subclasses can open and close windows and track Active.
        /// </summary>
        protected IWindowService WindowService;
        protected CameraController Cameras;
        
        private HeroController _hero;
        private SceneTextMaker _sceneTextMaker;
        private Battle _battle;
        private IProgressService _progressService;
        private LocationContainer _location;
        protected bool Active { get; set; }
        protected UniqueId _uniqueId;
        protected ISoundService _sounds;
        protected GameplayStateMachine _gameplayStateMachine;

        public bool Seen { get; private set; }
        public event Action BecameSeen;

        [Inject]
        private void Construct(IWindowService windowService, Battle battle, HeroController hero,
            SceneTextMaker sceneTextMaker, CameraController cameraController, ISoundService sounds,
            LocationContainer location, IProgressService progressService, GameplayStateMachine gameplayStateMachine)
        {
            _sceneTextMaker = sceneTextMaker;
            _hero = hero;
            _battle = battle;
            WindowService = windowService;
            Cameras = cameraController;
            _sounds = sounds;
            _gameplayStateMachine = gameplayStateMachine;
            _location = location;
            _progressService = progressService;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Reads Cameras, so it depends on Construct having been called before OnAwake.
            Canvas.worldCamera = Cameras.UICamera;
        }

        protected override void OnStart()
        {
            base.OnStart();
            
            // The id must be found before registering, since both progress methods key by it.
            _uniqueId = GetComponent<UniqueId>();
            Assert.IsNotNull(_uniqueId);
            _progressService.Register(this);
        }
        private void OnDestroy()
        {
            _progressService.Unregister(this);
        }

        public override void Update()
        {
            base.Update();
    
            // Seen only turns true once, so BecameSeen fires at most once per instance, and not at
            // all if loaded progress already set it.
            if (!Seen && VisibleCheck.IsVisible(Cameras.UICamera))
            {
                Seen = true;
                BecameSeen?.Invoke();
            }
            
            // Recomputed every frame from the battle flag, so the canvas reappears whenever that
            // flag is false again.
            Canvas.enabled = !Game.Battle.HasBegan;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // These blocked cases return silently; only the distance check gives the player
            // feedback.
            if (Game.HasActiveDialog || _battle.HasBegan || Player.IsDead)
                return;
            
            if (IsPlayerTooFar())
            {
                _sounds.SoundUI.Play(GeneralSoundClip.TooFar);
                _sceneTextMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(), Color.red, transform.position);
                return;
            }

            ProcessClick();
        }

        /// <summary>
        /// Subclasses call this base first, so Active is already set when their window logic runs.
        /// </summary>
        protected virtual void ProcessClick()
        {
            Active = true;
        }

        protected bool IsPlayerTooFar()
        {
            return transform.position.XDistanceTo(_hero.WorldPosition) >= ActiveDistanceToPlayer;
        }

        public void LoadProgress(ProgressData progress)
        {
            // A missing key leaves Seen unchanged.
            if(progress.DungeonData.GetDungeonState(_location.LocationName).PortalsSeen.TryGetValue(_uniqueId.Id, out bool saved))
                Seen = saved;
        }

        public void UpdateProgress(ProgressData progress)
        {
            progress.DungeonData.GetDungeonState(_location.LocationName).PortalsSeen[_uniqueId.Id] = Seen;
        }
    }
}
