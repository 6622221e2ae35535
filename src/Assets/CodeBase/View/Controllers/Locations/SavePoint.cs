/*
 * Respawn point that saves once when the player first enters its trigger. Entry stores this
 * point's UniqueId as the world's last respawn point and starts a save at the current position,
 * logging the room name when done. Unless HideMessageAndSound is set, it then plays a sound and
 * shows a localized found message, in a weak or normal form. It registers with IProgressService in
 * Awake and with the location's player spawns in Start, leaving that list on destroy; Activated is
 * saved per location in ActivatedSavePoints.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Common.Colors;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using CodeBase.Gameplay.DeathTips;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Core.Parallax;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using Sound;
using UnityEngine;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class SavePoint : ControllerBase, ISavedProgress
    {
        public Collider2D Trigger;
        public bool ReloadSceneAfterDeath;
        public List<DeathTipsId> DeathTipsIds;
        /// <summary>
        /// Selects the weak variant of the found message.
        /// </summary>
        public bool Weak;
        public bool HideMessageAndSound;
        
        private ISaveGameService _saveGameService;
        private string _id;
        private LocationContainer _location;
        private SceneTextMaker _sceneTextMaker;
        private ISoundService _sounds;
        private IProgressService _progressService;
        public bool Activated { get; private set; }
        
        [Inject]
        public void Construct(LocationContainer locationContainer, HeroController hero, IProgressService progressService, SceneTextMaker sceneTextMaker, ISaveGameService saveGameService, ISoundService sounds)
        {
            _location = locationContainer;
            _sceneTextMaker = sceneTextMaker;
            _saveGameService = saveGameService;
            _sounds = sounds;
            _progressService = progressService;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // The id is read before registering because both progress methods key by it; a missing
            // UniqueId component makes this line throw NullReferenceException.
            _id = GetComponent<UniqueId>().Id;
            _progressService.Register(this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _location.RegisterPlayerSpawn(this);
        }

        protected override void OnDestroying()
        {
            _location.UnregisterPlayerSpawn(this);
            base.OnDestroying();
        }

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (Activated)
                return;

            if (!collision.IsOfLayer("PlayerTrigger"))
                return;

            Activated = true;
            // Setting Activated and disabling the collider both stop a repeat save on later
            // entries.
            Trigger.enabled = false;
            Player.GameData.World.LastRespawnPointId = _id;
            _saveGameService.SaveAtCurrentPosition().Done(() => Debug.Log($"SAVED at \"{RoomName()}\""));
            
            if(HideMessageAndSound)
                return;

            _sceneTextMaker.PlayerMessage(MessageText(), LightGreen);
        }

        private string MessageText()
        {
            // The sound plays as a side effect of building the text, so it plays only when the
            // message is shown.
            _sounds.SoundUI.Play(GeneralSoundClip.WoundFound);
            return Weak ? "SceneMessag/WeakWoundFound".LocalizeOrWarnAndUseTerm() : "SceneMessag/WoundFound".LocalizeOrWarnAndUseTerm();
        }

        private string RoomName()
        {
            // Nearest ParallaxBackground up the hierarchy; its name is used only in the save log
            // line.
            ParallaxBackground parallaxBackground = GetComponentInParent<ParallaxBackground>();
            return parallaxBackground != null ? parallaxBackground.name : "Unknown";
        }

        public void LoadProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);
            
            // A null dictionary is created on demand in both load and update, so neither path
            // fails on progress data that lacks it.
            if (dungeonState.ActivatedSavePoints == null)
                dungeonState.ActivatedSavePoints = new Dictionary<string, bool>();
            
            if(dungeonState.ActivatedSavePoints.TryGetValue(_id, out bool saved))
                Activated = saved && !ReloadSceneAfterDeath;
        }

        public void UpdateProgress(ProgressData progress)
        {
            DungeonState dungeonState = progress.DungeonData.GetDungeonState(_location.LocationName);
            
            if (dungeonState.ActivatedSavePoints == null)
                dungeonState.ActivatedSavePoints = new Dictionary<string, bool>();

            dungeonState.ActivatedSavePoints[_id] = Activated;
        }
    }
}
