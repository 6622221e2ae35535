/*
 * Runs a scripted stage dialog scenario: actors, camera, hero movement, items, quests and saves
 * driven line by line from a scenario looked up by ScenarioId. Play builds a StageDialog and feeds
 * its lines one at a time to PlayLine, which runs every handler in _playLineActions whose
 * predicate matches the line. Each handler finishes by calling OnLineFinished, either at once or a
 * frame later, and only the call for the current _activeLine pops the next line or ends the
 * dialog. The "seen" flag is loaded from and written to per-scene dungeon progress, keyed by the
 * UniqueId, so a dialog marked DeactivatesOnceSeen stays off on later visits. Enabling waits for
 * progress to load first, so a dialog does not start before it knows whether it was already seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.PlayerInput.Commands;
using Assets.CodeBase.View.UI.QuickBar;
using CodeBase.Common;
using CodeBase.Common.Extensions;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.Infrastructure.States.GameStates;
using CodeBase.Settings;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.UI.Cinematics;
using CodeBase.View.UI.WindowService;
using Common;
using Common.Extensions;
using Data.Knowledge;
using Data.Services;
using Gameplay.Dialogs.StageDialogs;
using Gameplay.Managers.Loot;
using Infrastructure.Identifiers;
using Infrastructure.InputService;
using Infrastructure.Progress;
using Infrastructure.States;
using Infrastructure.States.GameplayStates;
using Infrastructure.States.GameStates;
using JetBrains.Annotations;
using RSG;
using Sound;
using UnityEngine;
using UnityEngine.Serialization;
using View.Controllers.Items;
using View.Controllers.Items.Trade;
using View.Controllers.StageDialogs;
using View.SceneText;
using View.UI.PlayerLines;
using View.UI.QuickBar;
using Zenject;

namespace Assets.CodeBase.View.Controllers.StageDialogs
{
    [RequireComponent(typeof(UniqueId))]
    public class StageDialogController : ControllerBase, ISavedProgress, ISavedProgressReader
    {
        /// <summary>
        /// Extra actors registered after the child actors; an actor here replaces a child actor
        /// with the same ActorName.
        /// </summary>
        public List<DialogActorController> ActorControllers = new List<DialogActorController>();
        public bool PlayOnAwake = true;

        /// <summary>
        /// Actors keyed by ActorName; RegisterActors fills it on awake and RegisterActor can add or
        /// replace entries later.
        /// </summary>
        protected readonly GabbyDictionary<string, DialogActorController> _currentActors =
            new GabbyDictionary<string, DialogActorController>();

        /// <summary>
        /// Handler table built in OnAwake; every entry whose predicate matches a line runs, in the
        /// order listed there.
        /// </summary>
        [NonSerialized] private StageDialogController.PlayLineActionList _playLineActions;

        /// <summary>
        /// Set only while the current line has a speech with WaitToEnd, so skip input reaches the
        /// scene text maker only in that case.
        /// </summary>
        private DialogLine _activeSpeech;
        /// <summary>
        /// Token of the running pause; cleared when the pause ends or is skipped, so
        /// SkipCurrentSpeech can tell whether a pause is running.
        /// </summary>
        private DelayToken _activePause;
        private StageDialog _stageDialog;
        private UniqueId _uniqueId;
        private CameraController _camera;
        private SceneTextMaker _sceneTextMaker;
        private HudContainer _hud;

        private HeroController _hero;
        private Battle _battle;
        private IProgressService _progressService;
        private ISaveGameService _saveGameService;
        private Inventory _inventory;
        private IFxService _fxService;
        private ITime _time;
        /// <summary>
        /// BattleId is filled from the UniqueId each time the component is enabled.
        /// </summary>
        public Action<string> StartedBattle;
        public string BattleId;

        /// <summary>
        /// Stays false until LoadProgress runs; OnEnabled uses it to wait for progress before
        /// starting the dialog.
        /// </summary>
        private bool _loaded;
        private ISettings _settings;
        private GameplayStateMachine _stateMachine;
        private InputService _inputService;
        private MusicService _musicService;
        private GearController _gear;
        private QuickBarController _quickBar;
        /// <summary>
        /// True once this dialog has ended, or when progress says it was seen; UpdateProgress saves
        /// only the true case.
        /// </summary>
        private bool _seen;
        /// <summary>
        /// The line whose completion advances the dialog; completions reported for any other line
        /// are ignored.
        /// </summary>
        private DialogLine _activeLine;
        public DialogScenarioId ScenarioId;
        public StopZone BattleStopZone;
        public bool DeactivatesOnceSeen;

        /// <summary>
        /// Candidate stop points at dialog start; the hero walks to the one nearest along the x
        /// axis.
        /// </summary>
        [FormerlySerializedAs("HeroPositions")]
        public List<HeroDialogPosition> HeroPositionsForStart;

        /// <summary>
        /// Targets for HeroMovesToPosition lines, addressed by a 1-based number.
        /// </summary>
        public List<HeroDialogPosition> DialogHeroPositions;
        public AudioClip CustomBattleTheme;
        /// <summary>
        /// A light dialog skips the dialog state, music, input lock, invulnerability and the walk
        /// to a start position, and on end skips restoring them.
        /// </summary>
        public bool LightDialog;
        public AudioClip DialogTheme;
        public TraderController Trader;
        public StageDialogController ActivateOnDefeated;
        private IItemStatsGenerator _itemStatsGenerator;
        private PlayerLinesDialog _playerLinesDialog;
        private PlayerLinesHistory _playerLinesHistory;
        private IQuestService _questService;
        private IWikiService _wikiService;
        private GameStateMachine _gameStateMachine;
        private GameplayStateMachine _gameplayStateMachine;
        private IWindowService _windowService;
        private ISoundService _sounds;
        private EnemyPackController _enemyPack;
        private ItemPouringGoldService _itemPouringGoldService;

        public bool HasActivePlayerLines => _playerLinesDialog != null && _playerLinesDialog.IsActive;

        public ProgressData ProgressData => _progressService.Progress;

        /// <summary>
        /// Zenject injection; the player lines history taken here is replaced by the loaded one in
        /// LoadProgress.
        /// </summary>
        [Inject]
        private void Construct(CameraController cameras, ITime time, SceneTextMaker sceneTextMaker, HudContainer hud,
            IFxService fxService, Inventory inventory, GearController gear, QuickBarController quickBar,
            HeroController hero, Battle battle, IProgressService progressService, ISaveGameService saveGameService,
            ISettings settings, GameplayStateMachine stateMachine, InputService inputService,
            MusicService musicService, IItemStatsGenerator itemStatsGenerator, IQuestService questService,
            PlayerLinesDialog playerLinesDialog, IWikiService wikiService, GameStateMachine gameStateMachine,
            IWindowService windowService, ISoundService sounds, GameplayStateMachine gameplayStateMachine,
            ItemPouringGoldService itemPouringGoldService, EnemyPackController enemyPack)
        {
            _quickBar = quickBar;
            _gear = gear;
            _musicService = musicService;
            _stateMachine = stateMachine;
            _settings = settings;
            _progressService = progressService;
            _saveGameService = saveGameService;
            _camera = cameras;
            _sceneTextMaker = sceneTextMaker;
            _hud = hud;
            _fxService = fxService;
            _inventory = inventory;
            _hero = hero;
            _battle = battle;
            _time = time;
            _inputService = inputService;
            _itemStatsGenerator = itemStatsGenerator;
            _playerLinesDialog = playerLinesDialog;
            _questService = questService;
            _playerLinesHistory = _progressService.Progress.KnowledgeData.PlayerLinesHistory;
            _wikiService = wikiService;
            _gameStateMachine = gameStateMachine;
            _windowService = windowService;
            _sounds = sounds;
            _gameplayStateMachine = gameplayStateMachine;
            _enemyPack = enemyPack;
            _itemPouringGoldService = itemPouringGoldService;
        }

        /// <summary>
        /// Gathers the actors and builds the handler table once, before the first Play.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
            _uniqueId = GetComponent<UniqueId>();
            RegisterActors();
            // Order matters: MoveTo and InsertLines change the line queue before the actor
            // handlers run for the same line, and exactly one of PlayByActor and PlayByAllActors
            // matches each line, since their predicates are opposites.
            _playLineActions =
                new StageDialogController.PlayLineActionList()
                {
                    {line => line.MoveToMarker.HasValue, MoveTo},
                    {line => line.PlayerLines != null, AssignPlayerOptions},
                    {line => line.Pause != null, Pause},
                    {line => line.Blackout != null, Blackout},
                    {line => line.CameraShake.HasValue, ShakeCamera},
                    {line => line.StartConstantCameraShaking.HasValue, StartShakingCameraConstantly},
                    {line => line.StopConstantCameraShaking.HasValue, StopConstantCameraShaking},
                    {line => !line.ActorName.IsNullOrEmpty(), PlayByActor},
                    {line => line.ActorName.IsNullOrEmpty(), PlayByAllActors},
                    {line => line.InsertLines != null, InsertLines},
                    {line => line.CameraFocusOnActor.HasValue, CameraFocusActor},
                    {line => line.RestoreCameraOnPlayer.HasValue, RestoreCameraOnPlayer},
                    {line => line.ItemsTakenFromPlayer != null, TakeItemsFromPlayer},
                    {line => line.RemovedItems != null, RemoveItems},
                    {line => line.ItemsGivenToPlayer != null, GiveItemsToPlayer},
                    {line => line.GivenGold.HasValue, GiveGoldToPlayer},
                    {line => line.ItemsToEquip != null, EquipItems},
                    {line => line.UpdateKnowledge != null, UpdateKnowledge},
                    {line => line.WikiId.HasValue, UpdateWiki},
                    {line => line.WikiIds != null, UpdateWikis},
                    {line => line.WindowId.HasValue, OpenWindow},
                    {line => line.WikiPageIdToOpen.HasValue, OpenWikiPage},
                    {line => line.CinematicId.HasValue, ShowCinematic},
                    {line => line.Restart.HasValue, HardRestart},
                    {line => line.ForceEnd.HasValue, ForceEndScenario},
                    {line => line.HeroVisible.HasValue, SetHeroVisibilityOnStage},
                    {line => line.SwitchToAdditionalCamera.HasValue, SwitchCamera},
                    {line => line.Daze != null, SwitchDazeOnAdditionalCamera},
                    {line => line.HudVisible.HasValue, SetHudVisibility},
                    {line => line.HeroMoves != null, HeroMove},
                    {line => line.DeactivateDialogEnterZone.HasValue, DeactivateDialogEnterZone},
                    {line => line.ForceEndBattle.HasValue, ForceEndBattle},
                    {line => line.ProgressSaves.HasValue, ProgressSaves},
                    {line => line.ProgressSavesWithoutPosition.HasValue, ProgressSavesWithoutPosition},
                    {line => line.HeroMovesToPosition.HasValue, MoveHeroToPosition},
                    {line => line.Execute != null, ExecuteAction},
                    {line => line.Trade.HasValue, TradeAction},
                    {line => line.FillingGold.HasValue, FillingGoldAction},
                    {line => line.AllGearGolden.HasValue, MadeAllGearGolden},
                    {line => line.QuestUpdate != null, QuestUpdate},
                };
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Registration lets the progress service later call LoadProgress and UpdateProgress on
            // this component.
            _progressService.Register(this);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // If progress has not loaded yet, LoadProgress starts the dialog instead once it runs.
            BattleId = GetComponent<UniqueId>().Id;
            if (!_loaded)
            {
                return;
            }
            EnableDialog();
        }

        /// <summary>
        /// Skip input is read only while a dialog is marked active in Game.HasActiveDialog.
        /// </summary>
        public override void Update()
        {
            if (!Game.HasActiveDialog)
            {
                return;
            }

            if (_inputService.GetAttackButtonUp)
            {
                SkipCurrentSpeech();
            }

            // The skip-speeches input first lets the scenario drop lines via OmitRedundant, then
            // skips the running speech or pause.
            if (_inputService.SkipSpeeches)
            {
                if (_stageDialog != null && !_stageDialog.Ended)
                {
                    _stageDialog.OmitRedundant();
                    SkipCurrentSpeech();
                }
            }
        }

        /// <summary>
        /// Starts the scenario unless one is already running; a dialog that is seen and
        /// DeactivatesOnceSeen only hides its actors.
        /// </summary>
        public void Play()
        {
            if (IsPlaying())
            {
                return;
            }
            
            if (DeactivatesOnceSeen && _seen)
            {
                DeactivateActors();
                return;
            }
            
            // A fresh StageDialog per run, so the queue always starts from the scenario's first
            // line.
            _stageDialog = new StageDialog(Repo.Dialogs.ScenarioBy(ScenarioId));

            if (!LightDialog)
            {
                _stateMachine.Enter<DialogState>();
                if (DialogTheme)
                {
                    _musicService.PutCustomTheme(DialogTheme);
                }

                SetupStageDialog();
                // The walk is started but not awaited; the first line plays while the hero is
                // still moving.
                MoveHeroToStartPosition(!HeroPositionsForStart.IsNullOrEmpty());
            }

            PlayLine(_stageDialog.PopNextLine());
        }

        public bool IsPlaying()
        {
            return _stageDialog != null;
        }

        public void RegisterActor(DialogActorController actorController)
        {
            _currentActors[actorController.ActorName] = actorController;
        }

        /// <summary>
        /// Records this dialog's BattleId in the player's battle data as one that turned into a
        /// battle.
        /// </summary>
        public void ReportTurnedToBattle()
        {
            Player.GameData.Battles.AddDialogsTurnedToBattle(BattleId);
        }

        /// <summary>
        /// Ends the current speech and, if it can be skipped, the current pause, in which case the
        /// active line is reported finished.
        /// </summary>
        public void SkipCurrentSpeech()
        {
            if (_activeSpeech != null)
            {
                _sceneTextMaker.TrySkipSpeeches();
            }

            if (_activePause != null)
            {
                // A pause flagged isUnskippable keeps running; only its own delay callback
                // finishes the line.
                if (_activePause.Entity != null && !_activePause.Entity.isUnskippable)
                {
                    _activePause.SafeDestroy();
                    _activePause = null;

                    ReportFinishedOnNextFrame(_activeLine);
                }
            }
        }

        /// <summary>
        /// An inactive target is only activated, which runs its OnEnabled path and plays it if
        /// PlayOnAwake; an active target is played at once.
        /// </summary>
        public void ActivateOnDefeatedDialog()
        {
            if (ActivateOnDefeated == null)
            {
                return;
            }
            if (!ActivateOnDefeated.gameObject.activeSelf)
            {
                ActivateOnDefeated.gameObject.SetActive(true);
            }
            else
            {
                ActivateOnDefeated.Play();
            }
        }

        /// <summary>
        /// Puts the scene into dialog mode: hides the pointer-over flag, locks hero input and
        /// movement, tells each actor to enter the dialog, and makes the player invulnerable and
        /// effect immune until RestoreBattleState undoes it.
        /// </summary>
        private void SetupStageDialog()
        {
            Game.HasActiveDialog = true;
            Lock.HasPointerOver = false;
            _hero.Inputs.Disable();
            _hero.MovementLockedByDialogue = true;

            foreach (var actor in _currentActors.Values)
            {
                actor.EnterDialog();
            }

            Player.State.SetInvulnerableByDialog(true);
            Player.State.SetEffectImmuneByDialog(true);
        }

        /// <summary>
        /// Shared by OnEnabled and LoadProgress; runs only after progress is loaded and while the
        /// object is active.
        /// </summary>
        private void EnableDialog()
        {
            if (DeactivatesOnceSeen && _seen)
            {
                DeactivateActors();
                return;
            }

            if (PlayOnAwake)
            {
                // Plays after 0.1 s and checks the object was not destroyed in the meantime.
                Delay.WithCoroutineFor(0.1f, () =>
                {
                    if (!this.IsDestroyedOrNull())
                    {
                        Play();
                    }
                });
            }
        }

        /// <summary>
        /// Example: start points at x 2 and x 9 with the hero at x 4 give distances 2 and 5, so the
        /// hero walks to the one at x 2.
        /// </summary>
        private void MoveHeroToStartPosition(bool when)
        {
            if (!when)
            {
                return;
            }

            var positionToStop = HeroPositionsForStart.FindMin(x => x.transform.position.XDistanceTo(_hero.WorldPosition));
            MoveHeroTo(positionToStop);
        }

        /// <summary>
        /// The promise resolves when the coroutine reaches the position, letting callers wait for
        /// the walk to end.
        /// </summary>
        private IPromise MoveHeroTo(HeroDialogPosition dialogPosition)
        {
            Promise done = new Promise();
            StartCoroutine(MoveHeroCoroutine(dialogPosition, done));
            return done;
        }

        private void MoveHeroToPosition(DialogLine line)
        {
            // The number is 1-based: a value of 1 selects DialogHeroPositions[0]. The line
            // finishes only when the hero arrives.
            MoveHeroTo(DialogHeroPositions[line.HeroMovesToPosition!.Value - 1]).Done(() => OnLineFinished(line));
        }

        private void DeactivateDialogEnterZone(DialogLine line)
        {
            // Turns off the trigger zone of the nearest ActivateOnPlayerEnter parent, so walking
            // in again does not start this dialog.
            var activator = GetComponentInParent<ActivateOnPlayerEnter>();
            if (activator != null)
            {
                activator.TriggerZone.enabled = false;
            }
            OnLineFinished(line);
        }

        private void DeactivateActors()
        {
            // Actors flagged IgnoresDeactivateOnceSeen stay active.
            _currentActors.Values.Where(x => !x.IgnoresDeactivateOnceSeen).ForEach(x => x.DeactivateGameObject());
        }

        /// <summary>
        /// Central step of the line loop: a late or repeated completion for an older line returns
        /// early, so each line advances the dialog at most once, even when several actors report
        /// it.
        /// </summary>
        private void OnLineFinished(DialogLine line)
        {
            if (line != _activeLine)
            {
                return;
            }
            
            if (_stageDialog.Ended)
            {
                EndStageDialog();
            }
            else
            {
                PlayLine(_stageDialog.PopNextLine());
            }
        }

        /// <summary>
        /// Dims other actors, records the line as current, then runs all matching handlers;
        /// _activeLine is set before dispatch so handlers that finish at once are accepted.
        /// </summary>
        private void PlayLine(DialogLine line)
        {
            LightsOffForAllExceptSpeaker(line);
            // Only speeches that wait to end are skippable through _activeSpeech.
            _activeSpeech = line.Speech is { WaitToEnd: true } ? line : null;
            _activeLine = line;
            _playLineActions.Play(line);
            Debug.Log($"{name} : {line.ToString()}");
        }

        private void SetHudVisibility(DialogLine line)
        {
            if (line.HudVisible!.Value)
            {
                _hud.Show();
            }
            else
            {
                _hud.Hide();
            }
            ReportFinishedOnNextFrame(line);
        }

        private void SwitchCamera(DialogLine line)
        {
            if (line.SwitchToAdditionalCamera.Value)
            {
                _camera.SwitchToAdditional();
            }
            else
            {
                _camera.SwitchToMain();
            }

            ReportFinishedOnNextFrame(line);
        }

        private void SwitchDazeOnAdditionalCamera(DialogLine line)
        {
            if (line.Daze.SwitchOn)
            {
                _camera.AddDaze(line.Daze.Length);
            }
            else
            {
                _camera.RemoveDaze();
            }

            ReportFinishedOnNextFrame(line);
        }

        /// <summary>
        /// Ends the scenario directly without OnLineFinished, so any queued lines are dropped.
        /// </summary>
        private void ForceEndScenario(DialogLine line)
        {
            EndStageDialog();
        }

        private void ForceEndBattle(DialogLine line)
        {
            _battle.ClearBattle();
            OnLineFinished(line);
        }

        private void ProgressSaves(DialogLine line)
        {
            // The line finishes only after the save promise resolves, so the dialog waits for the
            // save.
            _saveGameService.SaveAtCurrentPosition().Done(() => OnLineFinished(line));
        }

        private void ProgressSavesWithoutPosition(DialogLine line)
        {
            _saveGameService.Save().Done(() => OnLineFinished(line));
        }

        private void HeroMove(DialogLine line)
        {
            // The hero moves for Duration seconds from the current time, then the line is reported
            // finished a frame later.
            StartCoroutine(DoMoveHero(_time.Current, line.HeroMoves.MoveDirection, line.HeroMoves.Duration, onFinish: () => ReportFinishedOnNextFrame(line)));
        }

        private void SetHeroVisibilityOnStage(DialogLine line)
        {
            _hero.Conductor.gameObject.SetActive(line.HeroVisible.Value);
            ReportFinishedOnNextFrame(line);
        }

        private void ShakeCamera(DialogLine line)
        {
            _camera.Shake();
            ReportFinishedOnNextFrame(line);
        }

        private void StartShakingCameraConstantly(DialogLine line)
        {
            // The enum value is mapped to a preset name with ConstantPresetName before being
            // passed to the camera.
            _camera.StartToShakeConstantly(line.StartConstantCameraShaking.Value.ConstantPresetName());
            ReportFinishedOnNextFrame(line);
        }

        private void StopConstantCameraShaking(DialogLine line)
        {
            _camera.StopConstantShaking();
            ReportFinishedOnNextFrame(line);
        }

        private void Blackout(DialogLine line)
        {
            // The line finishes when the blackout calls back, a frame later, not when ShowBlackout
            // returns.
            _fxService.ShowBlackout(() => ReportFinishedOnNextFrame(line), null, line.Blackout.Duration);
        }

        private void UpdateKnowledge(DialogLine line)
        {
            line.UpdateKnowledge(Player.Knowledge);
            OnLineFinished(line);
        }

        private void UpdateWiki(DialogLine line)
        {
            if (line.WikiId != null)
            {
                _wikiService.AddEntry(line.WikiId.Value);
            }

            OnLineFinished(line);
        }

        private void UpdateWikis(DialogLine line)
        {
            if (line.WikiIds != null)
            {
                _wikiService.AddEntries(line.WikiIds);
            }
            OnLineFinished(line);
        }

        private void ShowCinematic(DialogLine line)
        {
            if (line.CinematicId != null)
            {
                // Enters the cinematic state and finishes the line right away; a line without
                // CinematicId does not finish here.
                _gameStateMachine.Enter<CinematicBlackoutState, CinematicId>(line.CinematicId.Value);
                OnLineFinished(line);
            }
        }

        private void HardRestart(DialogLine line)
        {
            if (line.Restart != null)
            {
                // Enters the hard reload state and then reports the line finished.
                _gameStateMachine.Enter<HardReloadGameState>();
                OnLineFinished(line);
            }
        }

        private void TakeItemsFromPlayer(DialogLine line)
        {
            foreach (var playerItem in line.ItemsTakenFromPlayer)
            {
                _inventory.TakeItem(playerItem);
            }

            OnLineFinished(line);
        }

        private void RemoveItems(DialogLine line)
        {
            foreach (ItemPrototypeId playerItem in line.RemovedItems)
            {
                _inventory.RemoveItem(playerItem);
            }

            OnLineFinished(line);
        }

        /// <summary>
        /// Each item is generated from its prototype id, placed either on the quick bar or in the
        /// inventory, then announced with a message and a sound, so a line with three ids shows
        /// three messages.
        /// </summary>
        private void GiveItemsToPlayer(DialogLine line)
        {
            foreach (ItemPrototypeId itemId in line.ItemsGivenToPlayer.Items)
            {
                Item item = _itemStatsGenerator.GenerateByPrototypeId(itemId);

                // Tries the quick bar first; when TryAddItem fails, the generated item goes into
                // the first empty cell, or the dropped item goes to the inventory when no cell is
                // empty.
                void TryAddToQuickBar()
                {
                    if (_quickBar.TryAddItem(item, out var dropped))
                    {
                        return;
                    }
                        
                    QuickBarItemCell firstEmpty = _quickBar.ItemCells.FirstOrDefault(x => x.HasItem == false);
                        
                    if (firstEmpty != null)
                    {
                        firstEmpty.Item = item;
                    }
                    else
                    {
                        _inventory.AddItemWithResidueDrop(dropped);
                    }
                }
                    
                if (line.ItemsGivenToPlayer.ToQuickBar)
                {
                    TryAddToQuickBar();
                }
                else
                {
                    _inventory.AddItemWithResidueDrop(item);
                }


                // The localized Received term is a format string filled with the item's localized
                // name.
                _sceneTextMaker.PlayerMessage(
                    string.Format("SceneMessag/Received".LocalizeOrWarnAndUseTerm(), item.NameLocalized), Color.green,
                    sprite: item.Graphics.InventoryImage);
                _sounds.SoundUI.Play(GeneralSoundClip.AcquiredItem);
            }

            OnLineFinished(line);
        }

        private void GiveGoldToPlayer(DialogLine line)
        {
            _inventory.AddGold(line.GivenGold!.Value);
            OnLineFinished(line);
        }

        private void EquipItems(DialogLine line)
        {
            // Each id plays the acquired sound before generating and equipping the item.
            foreach (ItemPrototypeId itemId in line.ItemsToEquip!)
            {
                _sounds.SoundUI.Play(GeneralSoundClip.AcquiredItem);
                Item item = _itemStatsGenerator.GenerateByPrototypeId(itemId);
                // When TryEquip returns an item (the one it replaced, or the generated item when it
                // could not be equipped), that item goes to the inventory.
                Item findEquipped = _gear.TryEquip(item);
                if (findEquipped != null)
                {
                    _inventory.AddItemWithResidueDrop(findEquipped);
                }

                
                _sceneTextMaker.PlayerMessage(
                    string.Format("SceneMessag/Received".LocalizeOrWarnAndUseTerm(), item.NameLocalized), Color.green,
                    sprite: item.Graphics.InventoryImage);
            }

            OnLineFinished(line);
        }

        private void InsertLines(DialogLine line)
        {
            // InsertLines is a function called now, at play time; a null result inserts nothing
            // but the line still finishes.
            var lines = line.InsertLines!.Invoke();
            if (lines != null)
            {
                _stageDialog.InsertLines(lines);
            }

            OnLineFinished(line);
        }

        private void MoveTo(DialogLine line)
        {
            // Moves the queue to the marker before OnLineFinished pops the next line, so the
            // dialog continues from the marker.
            _stageDialog.MoveTo(line.MoveToMarker!.Value);
            OnLineFinished(line);
        }

        /// <summary>
        /// Shows the player's reply choices; the line finishes only when one is chosen, or a frame
        /// later when there are none to show.
        /// </summary>
        private void AssignPlayerOptions(DialogLine line)
        {
            // A null list from PlayerLines finishes the line without showing the dialog.
            if (line.PlayerLines!.Invoke() is not {} playerLines)
            {
                ReportFinishedOnNextFrame(line);
                return;
            }
            
            List<PlayerLineOption> options = new List<PlayerLineOption>();
            foreach (global::Assets.CodeBase.Gameplay.Dialogs.StageDialogs.PlayerLine playerLine in playerLines)
            {
                if (playerLine == null)
                {
                    continue;
                }
                var currentLine = playerLine;
                // An option is marked used when this scenario's history already holds its
                // DesignText, unless the line ignores used state.
                PlayerLineOption option = new PlayerLineOption
                (
                    text: playerLine.GetText(ScenarioId, false),
                    used: !playerLine.IgnoreUsed && _playerLinesHistory.Contains(ScenarioId, playerLine.DesignText),
                    onChosen: () =>
                    {
                        // The chosen reply's lines replace the queue before the history is updated
                        // and the line is reported finished, so the next pop takes the reply's
                        // first line.
                        _stageDialog.SetLines(currentLine.Fulfill());
                        _playerLinesHistory.AddHistory(ScenarioId, currentLine.DesignText);
                        ReportFinishedOnNextFrame(line); 
                    },
                    term: playerLine.BuildFullTerm(ScenarioId)
                );
                options.Add(option);
            }

            // All entries were null, so there is nothing to choose and the dialog moves on.
            if (options.Count == 0)
            {
                ReportFinishedOnNextFrame(line);
                return;
            }
            _playerLinesDialog.Show(options);
        }

        private void PlayByActor(DialogLine line)
        {
            // The actor calls back when it has played the line, which finishes it.
            GetActorByName(line.ActorName).PlayLine(line, this, () => OnLineFinished(line));
        }

        /// <summary>
        /// Each actor gets the line and reports back; only the first report advances, since
        /// OnLineFinished ignores reports once _activeLine has changed.
        /// </summary>
        private void PlayByAllActors(DialogLine line)
        {
            foreach (var actor in _currentActors.Values)
            {
                actor.PlayLine(line, this, () => OnLineFinished(line));
            }
        }

        /// <summary>
        /// Focuses the camera on the named actor; when CameraFocusOnActor is true the vertical
        /// offset is hero y minus actor y, for example hero at y 1 and actor at y 3 give offset y
        /// -2.
        /// </summary>
        private void CameraFocusActor(DialogLine line)
        {
            var focusTarget = GetActorByName(line.ActorName).transform;
            Vector2 offset = Vector2.zero;
            if (line.CameraFocusOnActor != null && line.CameraFocusOnActor.Value)
            {
                offset.y = _hero.transform.position.y - focusTarget.position.y;
            }
            _camera.Target(focusTarget, offset);
            ReportFinishedOnNextFrame(line);
        }

        private void RestoreCameraOnPlayer(DialogLine line)
        {
            _camera.ResetTargets(smoothly: true);
            ReportFinishedOnNextFrame(line);
        }

        /// <summary>
        /// Length is divided by the dialog speed setting unless the pause ignores it, for example 2
        /// s at speed 1.5 gives about 1.33 s.
        /// </summary>
        private void Pause(DialogLine line)
        {
            var delay = line.Pause.IgnoresDialogSpeed
                ? line.Pause.Length
                : line.Pause.Length / _settings.Dialog.DialogSpeed;
            _activePause = Delay.For(delay, () =>
            {
                // Clearing the token before reporting keeps SkipCurrentSpeech from acting on a
                // pause that has already ended.
                _activePause = null; 
                ReportFinishedOnNextFrame(line);
            });
            // The flag is set on the entity right after the delay is created; SkipCurrentSpeech
            // checks it before cancelling.
            _activePause.Entity.isUnskippable = line.Pause.Unskippable;
        }
        
        /// <summary>
        /// Clears all line state so IsPlaying turns false, restores normal play for full dialogs,
        /// and marks the dialog seen for the next save.
        /// </summary>
        private void EndStageDialog()
        {
            _stageDialog = null;
            _activeSpeech = null;
            _activePause = null;
            _activeLine = null;
            
            if (!LightDialog)
            {
                RestoreBattleState();
            }
            _seen = true;

            if (!DeactivatesOnceSeen)
            {
                return;
            }

            // With a boss in the active pack the object is turned off after 0.1 s instead of at
            // once.
            if (_enemyPack.ActivePack.Exists(x => x.Monster.IsBoss))
            {
                Delay.For(0.1f, () => gameObject.SetActive(false));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Undoes SetupStageDialog: returns from DialogState to PlayingState, shows the HUD, lets
        /// actors leave the dialog, unlocks the hero, reopens the battle stop zone if a battle
        /// began, and pops the dialog music theme.
        /// </summary>
        private void RestoreBattleState()
        {
            Game.HasActiveDialog = false;
            if (_stateMachine.InState<DialogState>())
            {
                _stateMachine.Enter<PlayingState>();
            }

            _hud.Show();

            foreach (var actor in _currentActors.Values)
            {
                // Destroyed actors are skipped through the Unity null check.
                if (actor)
                {
                    actor.TerminateSoffits();
                    actor.ExitDialog();
                }
            }

            _hero.MovementLockedByDialogue = false;
            _hero.Inputs.Enable();

            if (_battle.HasBegan && BattleStopZone)
            {
                BattleStopZone.ActivateGameObject();
                BattleStopZone.ActivateZone();
            }

            Player.State.SetInvulnerableByDialog(false);
            Player.State.SetEffectImmuneByDialog(false);

            _camera.ResetTargets(smoothly: true);
            if (DialogTheme)
            {
                _musicService.PopCustomTheme(DialogTheme);
            }
        }

        /// <summary>
        /// Child actors, inactive ones included, go in first, then ActorControllers; for a repeated
        /// ActorName the last entry wins.
        /// </summary>
        private void RegisterActors()
        {
            foreach (DialogActorController actor in GetComponentsInChildren<DialogActorController>(true))
            {
                _currentActors[actor.ActorName] = actor;
            }

            foreach (DialogActorController actor in ActorControllers)
            {
                if (actor != null)
                {
                    _currentActors[actor.ActorName] = actor;
                }
            }
        }

        /// <summary>
        /// Turns off the highlight of every actor except the speaker; a line with a null actor name
        /// changes no highlight.
        /// </summary>
        private void LightsOffForAllExceptSpeaker(DialogLine line)
        {
            if (line.ActorName == null)
                return;
            var everyOtherActorControllers = _currentActors.Values.Where(x => x != null);

            foreach (var actor in everyOtherActorControllers)
            {
                if (actor.ActorName != line.ActorName)
                    actor.TerminateSoffits();
            }
        }

        private void ExecuteAction(DialogLine line)
        {
            // Runs the line's own delegate with this controller, then finishes the line at once.
            line.Execute(this);
            OnLineFinished(line);
        }

        private void TradeAction(DialogLine line)
        {
            Trader.ShowTradeWindow();
            OnLineFinished(line);
        }

        private void FillingGoldAction(DialogLine line)
        {
            _gameplayStateMachine.Enter<FillingGoldState>();
            OnLineFinished(line);
        }

        /// <summary>
        /// Makes every equipped item and every generic inventory item golden where the gold service
        /// allows it, then finishes the line.
        /// </summary>
        private void MadeAllGearGolden(DialogLine line)
        {
            foreach (var gearSlotController in _gear.SlotControllers)
            {
                if (gearSlotController.Slot.Item is { } itemInSlot && _itemPouringGoldService.CanBeGolden(itemInSlot))
                {
                    _itemPouringGoldService.ForceMakeGolden(itemInSlot);
                }
            }

            foreach (var item in _inventory.Generic.Items)
            {
                if (item is { } && _itemPouringGoldService.CanBeGolden(item))
                {
                    _itemPouringGoldService.ForceMakeGolden(item);
                }
            }
            
            OnLineFinished(line);
        }

        private void OpenWindow(DialogLine line)
        {
            if (line.WindowId.HasValue)
            {
                _windowService.Open(line.WindowId.Value);
                // The line finishes when the window service raises OnClosed, not when Open
                // returns.
                _windowService.OnClosed += _ => OnLineFinished(line);
            }
        }

        private void OpenWikiPage(DialogLine line)
        {
            if (line.WikiPageIdToOpen.HasValue)
            {
                _windowService.Open(WindowTypeId.Wiki, line.WikiPageIdToOpen.Value);
                OnLineFinished(line);
            }
        }

        /// <summary>
        /// Three cases: Completed finishes the quest; otherwise a QuestStepId of None declines it;
        /// any other step becomes the active step.
        /// </summary>
        private void QuestUpdate(DialogLine line)
        {
            if (line.QuestUpdate.Completed)
            {
                _questService.SetQuestComplete(line.QuestUpdate.QuestId);
            }
            else if (line.QuestUpdate.QuestStepId == QuestStepId.None)
            {
                _questService.SetQuestDecline(line.QuestUpdate.QuestId);
            }
            else
            {
                _questService.SetActiveQuestStep(line.QuestUpdate.QuestId, line.QuestUpdate.QuestStepId);
            }
            
            OnLineFinished(line);
        }


        /// <summary>
        /// Moves the hero in one direction each fixed update until more than duration seconds have
        /// passed since startTime, then calls onFinish.
        /// </summary>
        private IEnumerator DoMoveHero(float startTime, MoveDirection direction, float duration, Action onFinish = null)
        {
            WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
            TurnHero();

            while (_time.Current - startTime <= duration)
            {
                _hero.DeltaMove(direction);
                yield return waitForFixedUpdate;
            }

            onFinish?.Invoke();

            void TurnHero()
            {
                if (direction == MoveDirection.Forward)
                    _hero.TurnForward();
                else
                    _hero.TurnBack();
            }
        }
        
        /// <summary>
        /// Walks the hero step by step toward the position's x until within 0.1 units, then turns
        /// it to TurnOnReach and resolves done. Example: target x 5, hero x 3 gives distance 2, so
        /// it moves Forward.
        /// </summary>
        private IEnumerator MoveHeroCoroutine(HeroDialogPosition heroPosition, [CanBeNull] Promise done = null)
        {
            WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
            // Only the x distance counts, and its sign sets the direction each step.
            float distance = DistanceToPosition();
            while (Math.Abs(distance) > 0.1)
            {
                MoveDirection direction = DirectionToPosition();
                TurnHero(direction);
                _hero.DeltaMove(direction);
                distance = DistanceToPosition();
                yield return waitForFixedUpdate;
            }

            TurnHero(heroPosition.TurnOnReach);
            done?.Resolve();

            float DistanceToPosition()
            {
                return heroPosition.transform.position.x - _hero.WorldPosition.x;
            }

            MoveDirection DirectionToPosition()
            {
                return distance > 0
                    ? MoveDirection.Forward
                    : MoveDirection.Back;
            }

            void TurnHero(MoveDirection turnDirection)
            {
                if (turnDirection == MoveDirection.Forward)
                    _hero.TurnForward();
                else
                    _hero.TurnBack();
            }
        }

        /// <summary>
        /// Defers the advance by one frame, so the next line is not started from inside the current
        /// handler dispatch.
        /// </summary>
        private void ReportFinishedOnNextFrame(DialogLine line)
        {
            Delay.OneFrameWithCoroutine(() => OnLineFinished(line));
        }

        /// <summary>
        /// Stops progress callbacks and drops the actor map.
        /// </summary>
        public override void CleanUp()
        {
            _progressService.Unregister(this);
            _currentActors.Clear();
        }

        /// <summary>
        /// Reads the seen flag for this UniqueId from the current scene's dungeon state, then
        /// starts the dialog if the object is already active.
        /// </summary>
        public void LoadProgress(ProgressData progress)
        {
            _loaded = true;
            _seen = progress.DungeonData
                .GetDungeonState(gameObject.scene.name)
                .GetDialogSeen(_uniqueId.Id);
            _playerLinesHistory = progress.KnowledgeData.PlayerLinesHistory;
            
            if (!isActiveAndEnabled)
            {
                return;
            }
            EnableDialog();
        }

        /// <summary>
        /// Writes only a true seen flag; an unseen dialog leaves saved data untouched.
        /// </summary>
        public void UpdateProgress(ProgressData progress)
        {
            if (!_seen)
            {
                return;
            }

            progress.DungeonData
                .GetDungeonState(gameObject.scene.name)
                .SetDialogSeen(_uniqueId.Id);
        }

        /// <summary>
        /// The shared dialog actor in Game.DialogImp matches its name before the registered actors;
        /// a missing name is logged before the lookup.
        /// </summary>
        public DialogActorController GetActorByName(string actorName)
        {
            if (Game.DialogImp.ActorName == actorName)
            {
                return Game.DialogImp;
            }

            if (!_currentActors.ContainsKey(actorName))
            {
                Debug.Log("Missing actor " + actorName, this);
            }

            return _currentActors[actorName];
        }

        /// <summary>
        /// The Add overload lets the collection initializer in OnAwake list predicate and handler
        /// pairs.
        /// </summary>
        private class PlayLineActionList : List<PlayLineAction>
        {
            public void Add(Func<DialogLine, bool> appliesTo, Action<DialogLine> fulfill)
            {
                Add(new PlayLineAction(appliesTo, fulfill));
            }

            /// <summary>
            /// Runs every matching action, not only the first, in the order they were added.
            /// </summary>
            public void Play(DialogLine line)
            {
                foreach (var action in this)
                {
                    if (action.AppliesTo(line))
                    {
                        action.Fulfill(line);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a predicate on a line with the handler to run when it matches.
        /// </summary>
        private class PlayLineAction
        {
            public Func<DialogLine, bool> AppliesTo { get; }
            public Action<DialogLine> Fulfill { get; }

            public PlayLineAction(Func<DialogLine, bool> appliesTo, Action<DialogLine> fulfill)
            {
                AppliesTo = appliesTo;
                Fulfill = fulfill;
            }
        }
    }
}
