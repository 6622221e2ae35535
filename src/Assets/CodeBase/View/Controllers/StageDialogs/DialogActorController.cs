/*
 * Drives one actor in a stage dialog: it turns each incoming dialog line into queued actions and
 * runs them one at a time against the actor's sprite, animators, monster, loot, doors and audio.
 * PlayLine matches a line against the static DialogActions table and enqueues one entry per match.
 * Each executed action must end by calling OnLineFinished, either at once or a frame later through
 * ReportFinishedOnNextFrame, and that call starts the next entry. Visibility state (Hidden, the
 * sprite, the children and the interactor) is applied by RefreshVisibility, which also enters or
 * exits dialog mode on the conductor. Speech briefly switches on a highlight glare and outline,
 * and a short timer switches them off again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Loot;
using CodeBase.Common;
using CodeBase.Settings;
using CodeBase.View.Controllers.Enemies.Death;
using Common;
using Gameplay.BehaviourModules;
using Gameplay.Dialogs.StageDialogs;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Managers.Loot;
using Sound;
using UnityEngine;
using UnityEngine.Serialization;
using View.Components.VisualFx;
using View.Controllers.Imp;
using View.Controllers.StageDialogs;
using View.Controllers.StageDialogs.SpeechAudio;
using View.SceneText;
using View.TechArt;

namespace Assets.CodeBase.View.Controllers.StageDialogs
{
    [RequireComponent(typeof(global::Infrastructure.Identifiers.UniqueId))]
    public class DialogActorController : ControllerBase
    {
        /// <summary>
        /// Height above the actor's position at which speech and shout text appear; ShowSpeech adds
        /// it to the transform's Y.
        /// </summary>
        public float SpeechTextDeltaY = 1.7f;
        [FormerlySerializedAs("_speechPlayer")]
        public SpeechAudioPlayer SpeechPlayer;

        [SerializeField] private Animator _animator;
        [SerializeField] private SpriteRenderer _spriteRenderer;
        [SerializeField] private AudioSource _customClipsAudio;
        [SerializeField] private EnemyConductor _conductor;
        [SerializeField] private ImpConductor _impConductor;
        [SerializeField] private MinionController _minionController;
        [SerializeField] private GameObject _itemLootPrefab;
        [SerializeField] private GoldContainerController _goldLootPrefab;
        [SerializeField] private DialogInteractor _dialogInteractor;
        [SerializeField] private AnimatorOverrideController _overrideAnimationController;
        [FormerlySerializedAs("_spriteAnimations")]
        [SerializeField] private VisualFx[] _fxAnimations;
        [SerializeField] private List<AudioClip> _audioClips;
        [SerializeField] private Door _door;
        [SerializeField] private Lock _lock;
        [SerializeField] private ItemLootContainerController _itemLootContainer;

        /// <summary>
        /// Used in the warnings logged when a requested behaviour or component is missing.
        /// </summary>
        public string ActorName;

        /// <summary>
        /// True keeps the sprite, the interactor and the children hidden; RefreshVisibility reads
        /// it, and SetVisibility writes it.
        /// </summary>
        public bool Hidden;

        /// <summary>
        /// When set, ActorLoot replaces the monster's loot, rolled through the item stats
        /// generator; ActorGoldDrop works the same way for gold when OverrideGold is set.
        /// </summary>
        public bool OverrideLoot;
        public List<ItemPrototypeId> ActorLoot;

        public bool OverrideGold;
        public int ActorGoldDrop;

        public bool NoDeathFx;

        public bool IgnoresDeactivateOnceSeen;

        [FormerlySerializedAs("SkipRefreshVisibilityOnStart")]
        [Tooltip("For cases where part of the children should remain inactive as RefreshVisibility will enable them by default, unless whole Actor is Hidden")]
        public bool ChildrenIgnoreVisibilityChanges;
        /// <summary>
        /// When set and a minion with a hit detector exists, OnAwake disables the hitbox, and only
        /// BecomeHostile enables it again.
        /// </summary>
        public bool HitboxInactiveUntilHostile;

        /// <summary>
        /// Makes OnStart skip the first visibility refresh, the battle event subscriptions, the
        /// monster overrides and the watcher registration.
        /// </summary>
        public bool SkipStartInitialization;

        public GameObject HighlightGlare;
        public Vector2 HighlightAdjustment;

        public Door Door => _door;
        public MinionController MinionController { get => _minionController; set => _minionController = value; }
        public EnemyConductor EnemyConductor { get => _conductor; set => _conductor = value; }
        public Animator Animator { get => _animator; set => _animator = value; }
        /// <summary>
        /// Looks up the UniqueId component on first access and caches it; the Unity bool conversion
        /// treats a destroyed component as missing, so the lookup runs again in that case.
        /// </summary>
        public global::Infrastructure.Identifiers.UniqueId Id => _uniqueId ? _uniqueId : _uniqueId = GetComponent<global::Infrastructure.Identifiers.UniqueId>();
        public DialogInteractor Interactor => _dialogInteractor;

        public SpriteRenderer SpriteRenderer
        {
            get => _spriteRenderer;
            // The outline helper is rebuilt along with the renderer, so speech highlighting
            // follows the new sprite.
            set
            {
                _spriteRenderer = value;
                _materialOutline = new MaterialHighlight(_spriteRenderer);
            }
        }

        private global::Infrastructure.Identifiers.UniqueId _uniqueId;

        private EnemyPackController _enemyPack;
        private Battle _battle;
        private DialogActorWatcherService _watcherService;
        /// <summary>
        /// Copy of Hidden taken in OnAwake; ResetInitialVisibility restores it when the object is
        /// enabled again.
        /// </summary>
        private bool _initiallyHidden;
        protected DialogSettings Settings;
        /// <summary>
        /// Pending delay that switches the speech highlight off; it is null when no switch-off is
        /// scheduled.
        /// </summary>
        private DelayToken _soffitsTimer;
        private IItemStatsGenerator _itemStatsGenerator;
        private IEnemyDeathService _deathService;
        protected SceneTextMaker SceneTextMaker;

        public Transform DropLootPositionMarker;

        /// <summary>
        /// Actions still to run for the lines given to PlayLine; the head is the action now
        /// running, and it stays queued until OnLineFinished removes it.
        /// </summary>
        private readonly Queue<DialogLineData> _lineQueue = new Queue<DialogLineData>();
        
        private static readonly int IntensityParam = Shader.PropertyToID("_Intensity");
        private MaterialHighlight _materialOutline;
        private ISoundService _sounds;

        public static readonly Color SpeechHighlightColor = new Color(0.283f, 0.259f, 0.06f, 1f);

        [Zenject.Inject]
        public void Construct(ISettings settings, Battle battle, EnemyPackController enemyPack, DialogActorWatcherService watcherService,
            IItemStatsGenerator itemStatsGenerator, IEnemyDeathService deathService,  SceneTextMaker sceneTextMaker, ISoundService sounds)
        {
            _watcherService = watcherService;
            _enemyPack = enemyPack;
            Settings = settings.Dialog;
            _battle = battle;
            _deathService = deathService;
            _itemStatsGenerator = itemStatsGenerator;
            SceneTextMaker = sceneTextMaker;
            _sounds = sounds;

            // Falls back to the pack's shared item loot container when no prefab is assigned on
            // this actor.
            if (!_itemLootPrefab) _itemLootPrefab = enemyPack.ItemLootContainerPref;
        }

        protected virtual bool DontSave => false;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Taken before anything else can change Hidden, so it holds the value set up in the
            // scene.
            _initiallyHidden = Hidden;
            if (_spriteRenderer != null) _materialOutline = new MaterialHighlight(_spriteRenderer);

            if (_minionController                              &&
                HitboxInactiveUntilHostile                     &&
                _minionController.HitDetector)
            {
                _minionController.HitDetector.Hitbox.enabled = false;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // With this flag set, none of the battle subscriptions below are made; OnDestroying
            // still unsubscribes, and removing an absent handler from a C# event is harmless.
            if (SkipStartInitialization) return;
            
            // Applies Hidden at once, without a fade, so hidden actors never show for a frame.
            RefreshVisibility(false);
            _battle.BattleStarted += BattleStarted;
            _battle.BattleEnded += BattleEnded;

            OverrideMonsterProperties();

            // Subclasses can override DontSave to keep the actor out of the watcher service.
            if (!DontSave) _watcherService.Register(this);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // Restores the scene's visibility each time the object is enabled again (see
            // ResetInitialVisibility).
            ResetInitialVisibility();
        }

        protected override void OnDestroying()
        {
            if (_battle != null)
            {
                _battle.BattleStarted -= BattleStarted;
                _battle.BattleEnded -= BattleEnded;
            }

            _materialOutline = null;
            base.OnDestroying();
        }

        /// <summary>
        /// Called by RefreshVisibility whenever the actor becomes visible: it swaps in the override
        /// animator, puts the conductor into dialog mode and hides the enemy health bars.
        /// </summary>
        public virtual void EnterDialog()
        {
            OverrideAnimatorIfExist();
            SetConductorState(true);
            DisableEnemyUI();
        }

        public virtual void ExitDialog()
        {
            SetConductorState(false);
            
            // Only looping custom clips are stopped, so a one-shot clip plays to its end after the
            // dialog exits.
            if (_customClipsAudio && _customClipsAudio.isPlaying && _customClipsAudio.loop)
            {
                _customClipsAudio.Stop();
            }
        }

        /// <summary>
        /// Finishes the line in the same frame, with no wait for the animation state.
        /// </summary>
        public void EnterDialogState(int index)
        {
            _conductor.EnterDialogState(index);
            OnLineFinished();
        }

        public void ExitDialogState(int index = -1)
        {
            _conductor.ResetDialogState(index);
            OnLineFinished();
        }

        private void SetConductorState(bool inDialog)
        {
            // The conductor is only changed while its object is active in the hierarchy.
            if (_conductor != null && _conductor.gameObject.activeInHierarchy) _conductor.SetInDialog(inDialog);
        }

        public void PlayLine(DialogLine line, StageDialogController dialog, Action onLineFinished)
        {
            // Read before anything is enqueued: if the queue was empty, nothing is running, so the
            // first new action must be started here. If the queue was not empty, OnLineFinished
            // starts the new actions after the ones ahead of them.
            bool shouldPlayNow = _lineQueue.Count == 0;
            // A line can match several table entries; each match becomes its own queue entry, in
            // table order, and each entry invokes onLineFinished when it completes, so a line with
            // two matching actions calls it twice.
            foreach (var action in DialogActions)
            {
                if (action.AppliesTo(line)) _lineQueue.Enqueue(Fulfill(action, line, dialog, onLineFinished));
            }
            
            if (shouldPlayNow) PlayFromQueue();
        }

        private void PlayFromQueue()
        {
            // Starts the head without removing it; OnLineFinished removes it when the action
            // reports completion.
            if (_lineQueue.Count > 0) _lineQueue.Peek().FulfillAction();
        }

        /// <summary>
        /// Wraps an action and its line in a closure, so the action only runs when its entry
        /// reaches the head of the queue.
        /// </summary>
        private DialogLineData Fulfill(DialogAction action, DialogLine line, StageDialogController dialog, Action onFinished) =>
            new DialogLineData(() => { action.Fulfill(this, line, dialog); }, onFinished);

        #region Execution

        /// <summary>
        /// The enemy conductor takes priority over the imp conductor; for the imp, index is cast
        /// straight to ImpAnimation. Without waitToEnd, the line finishes on the next frame while
        /// the animation keeps playing.
        /// </summary>
        public void PlayAnimation(int index, bool waitToEnd)
        {
            if (_conductor)
            {
                if (waitToEnd) _conductor.PlayDialogAnimation(index, OnLineFinished);
                else
                {
                    _conductor.PlayDialogAnimation(index, null);
                    ReportFinishedOnNextFrame();
                }
            }
            else if (_impConductor)
            {
                if (waitToEnd) _impConductor.PlayAndWait((ImpAnimation) index, OnLineFinished);
                else
                {
                    _impConductor.Play((ImpAnimation) index);
                    ReportFinishedOnNextFrame();
                }
            }
            else throw new InvalidOperationException("Can't play animation. No conductors found.");
        }

        public void PlayFxAnimation(int index, bool waitToEnd)
        {
            // An index past the end logs an error but still finishes the line, so the dialog is
            // not left waiting.
            if (index >= _fxAnimations.Length)
            {
                Debug.LogError($"Fx with {index} not found in {name} actor!");
                ReportFinishedOnNextFrame();
                return;
            }
            
            if (waitToEnd) _fxAnimations[index].PlayWithChildren(OnLineFinished);
            else
            {
                _fxAnimations[index].PlayWithChildren(null);
                ReportFinishedOnNextFrame();
            }
        }

        public void StopFxAnimation(int index, bool waitToEnd)
        {
            if (waitToEnd) _fxAnimations[index].StopLoopingWithChildren(OnLineFinished);
            else
            {
                _fxAnimations[index].StopLoopingWithChildren(null);
                ReportFinishedOnNextFrame();
            }
        }

        public void Move(Vector3 to, float time, float pauseBefore, LeanTweenType ease, bool waitToEnd)
        {
            // to is an offset from the current position: an actor at (3, 0, 0) given (2, 1, 0)
            // moves to (5, 1, 0).
            var position = transform.position + to;
            if (waitToEnd) LeanTween
                .move(gameObject, position, time)
                .setDelay(pauseBefore)
                .setEase(ease)
                .setOnComplete(OnLineFinished);
            else
            {
                LeanTween
                    .move(gameObject, position, time)
                    .setDelay(pauseBefore)
                    .setEase(ease);
                // Unlike most actions, the no-wait branch finishes the line in the same frame,
                // while the tween runs on.
                OnLineFinished();
            }
        }

        public virtual void ShowSpeech(Speech speech, DialogScenarioId scenarioId, string actorName)
        {
            // The highlight needs a sprite and a glare object, and it is skipped while the actor
            // is hidden.
            if (_spriteRenderer != null && HighlightGlare != null && !Hidden)
            {
                // Cancelling first keeps the switch-off timer left by the previous line from
                // turning this line's highlight off.
                CancelSoffitsOffTimer();
                HighlightGlare?.SetActive(true);
                _materialOutline.Enable();
            }

            // Both branches show the same text and term; they differ only in SceneTextMaker's
            // shouting or speech style. With WaitToEnd, the line finishes when the text promise
            // resolves; otherwise it finishes right after the text is started.
            if (speech.IsShouting) Shout();
            else SaySomething();
            PlaySpeechAudio(speech.Sound);
            
            void Shout()
            {
                if (speech.WaitToEnd)
                    SceneTextMaker.Shouting(SpeechPosition(), speech.GetText(scenarioId, actorName),
                            speech.ShowDuration, speech.Color, speech.BuildFullTerm(scenarioId, actorName))
                        .Done(_ => DisplayingFinished());
                else
                {
                    SceneTextMaker.Shouting(SpeechPosition(), speech.GetText(scenarioId, actorName), speech.ShowDuration,
                            speech.Color, speech.BuildFullTerm(scenarioId, actorName))
                        .Done();

                    DisplayingFinished();
                }
            }
            void SaySomething()
            {
                if (speech.WaitToEnd)
                    SceneTextMaker.Speech(SpeechPosition(), speech.GetText(scenarioId, actorName), speech.ShowDuration,
                            speech.Color, true, null, speech.BuildFullTerm(scenarioId, actorName))
                        .Done(_ => DisplayingFinished());
                else
                {
                    SceneTextMaker.Speech(SpeechPosition(), speech.GetText(scenarioId, actorName), speech.ShowDuration,
                            speech.Color, true, null, speech.BuildFullTerm(scenarioId, actorName))
                        .Done();

                    DisplayingFinished();
                }
            }
            // Schedules the highlight switch-off and finishes the line on the next frame.
            void DisplayingFinished()
            {
                StartSoffitsOffTimer();
                ReportFinishedOnNextFrame();
            }
            void StartSoffitsOffTimer()
            {
                // No sprite means no outline was set up, so no switch-off is scheduled.
                if (_spriteRenderer == null) return;

                // The highlight stays on for 0.55 s after the text, so lines that follow each
                // other quickly keep it on through ShowSpeech's cancel.
                _soffitsTimer = Delay.For(0.55f, () =>
                {
                    _soffitsTimer = null;
                    TerminateSoffits();
                });
            }
            Vector3 SpeechPosition() => transform.position.AddY(SpeechTextDeltaY);
        }

        public void PlaySpeechAudio(Speech.SoundType speechSound)
        {
            if (!SpeechPlayer) return;

            SpeechPlayer.Play(speechSound);
        }

        public void TerminateSoffits()
        {
            // Cancels any pending timer, so a later timer cannot fire after an explicit
            // switch-off.
            CancelSoffitsOffTimer();

            if (HighlightGlare != null)
            {
                HighlightGlare.SetActive(false);
            }
            _materialOutline?.Disable();
        }

        /// <summary>
        /// Applies the actor's loot, gold and death-fx settings to a monster it is given; NoDeathFx
        /// is always copied, while loot and gold only change when their override flags are set.
        /// </summary>
        public void OverrideMonsterPropertiesOn(Monster monster)
        {
            if (OverrideLoot)
                monster.Loot = _itemStatsGenerator.GenerateAndRoll(ActorLoot);
            
            if (OverrideGold)
                monster.GoldReward = ActorGoldDrop;

            monster.NoDeathFx = NoDeathFx;
        }

        private void OverrideMonsterProperties()
        {
            if (!(_minionController)) return;
            
            if (OverrideLoot)
            {
                _minionController.Monster.Loot = _itemStatsGenerator.GenerateAndRoll(ActorLoot);
                // Unlike OverrideMonsterPropertiesOn, this also clears the minion monster's
                // LootData when loot is overridden.
                _minionController.Monster.LootData = null;
            }

            if (OverrideGold)
                _minionController.Monster.GoldReward = ActorGoldDrop;

            _minionController.Monster.NoDeathFx = NoDeathFx;
        }

        private void CancelSoffitsOffTimer()
        {
            _soffitsTimer.SafeDestroy();
            _soffitsTimer = null;
        }

        public void Turn(bool toPlayer)
        {
            // Sets the scale sign outright from the absolute scale, so the result does not depend
            // on the current facing. Example: scale x of -2, turning to the player while standing
            // in front of the player, gives Back() = 1, so x becomes 2.
            var direction = TurnDirection();
            SetXScale(Mathf.Abs(transform.localScale.x) * direction);
            ReportFinishedOnNextFrame();

            int TurnDirection()
            {
                if (toPlayer && PlayerIsInFront())
                    return Forward();
                    
                if (toPlayer && transform.InFrontOfPlayer())
                    return Back();

                if (FromPlayer() && PlayerIsInFront())
                    return Back();

                if (FromPlayer() && transform.InFrontOfPlayer())
                    return Forward();
                
                return Forward();
            }

            int Back() => 1;

            int Forward() => -1;

            // Defined as the negation of InFrontOfPlayer, so for either value of toPlayer one of
            // the two matching conditions above holds.
            bool PlayerIsInFront() => !transform.InFrontOfPlayer();

            bool FromPlayer() => !toPlayer;
        }

        public void TurnTo(DialogActorController actor)
        {
            // Multiplies the current scale instead of setting its sign: an actor in front of the
            // target keeps its facing, and any other actor flips. A scale x of 2 becomes -2, and a
            // second call on the same layout gives 2 again.
            if (actor != null) SetXScale(transform.localScale.x * TurnDirection());
            ReportFinishedOnNextFrame();

            int TurnDirection()
            {
                if (transform.InFrontOf(actor.transform)) return 1;
                return -1;
            }
        }

        public void BecomeHostile(StageDialogController dialog, bool activateAfterDefeatedDialog)
        {
            // Each call adds a new handler to Defeated, and that handler activates the dialog's
            // on-defeated follow-up once the pack is defeated.
            if (activateAfterDefeatedDialog)
                _enemyPack.Defeated += _ => dialog.ActivateOnDefeatedDialog();

            // The minion is registered with the pack and with the battle before the pack enters
            // the battle.
            _enemyPack.Register(_minionController);
            _minionController.RegisterInBattle();

            _enemyPack.EnterBattle(dialog.BattleId, dialog.CustomBattleTheme, true);

            dialog.ReportTurnedToBattle();
            SetInteractorActive(false);
            // Reverses the bar hiding done by EnterDialog, removes the speech highlight, and
            // enables the hitbox that HitboxInactiveUntilHostile disabled.
            _minionController.EnemyUI.ShowBars();
            TerminateSoffits();

            _minionController.HitDetector.Hitbox.enabled = true;
            OnLineFinished();
        }

        public void Die(bool blowUp = false)
        {
            // The monster is killed and its death played through the death service before the
            // minion's object is destroyed.
            _minionController.KillMonster();
            _deathService.PlayDeath(_minionController, blowUp);
            Destroy(_minionController.gameObject);

            OnLineFinished();
        }

        /// <summary>
        /// Kills the monster and removes its object without death playback, and without calling
        /// OnLineFinished, so it does not advance the line queue.
        /// </summary>
        public void SetDead()
        {
            _minionController.Monster.Kill();
            Destroy(_minionController.gameObject);
        }

        public void Drop(List<ItemPrototypeId> itemPrototypeIds)
        {
            // Every prototype id is turned into an item by the stats generator, and the container
            // carries 0 gold.
            ItemLootContainerController item = Injected.Instantiate(_itemLootPrefab).GetComponent<ItemLootContainerController>();
            _sounds.SoundUI.Play(GeneralSoundClip.DropItem);
            item.PositionOnGround(LootPosition(), true, false);
            item.Set(new LootContainer(itemPrototypeIds.Select(_itemStatsGenerator.GenerateByPrototypeId), 0));
            item.ImageFx.Play(null);
            ReportFinishedOnNextFrame();

            // With a marker, the loot goes 1 unit above it at z 0; otherwise 1 unit left of the
            // actor at the hero's height, so an actor at (5, 2, 0) with the hero at y 0 drops at
            // (4, 0, 0).
            Vector3 LootPosition()
            {
                if (DropLootPositionMarker != null)
                    return DropLootPositionMarker.transform.position.Z(0).AddY(1);
                else
                    return transform.position.AddX(-1)
                        .Y(Game.Hero.transform.position.y);
            }
            
        }

        public void DropGold(int gold)
        {
            GoldContainerController goldContainer = Injected.Instantiate(_goldLootPrefab);
            goldContainer.PositionOnGround(LootPosition(), true, false);
            goldContainer.Set(new LootContainer(gold));
            goldContainer.ImageFx.Play(null);
            ReportFinishedOnNextFrame();

            // Same placement rule as in Drop.
            Vector3 LootPosition()
            {
                if (DropLootPositionMarker != null)
                    return DropLootPositionMarker.transform.position.Z(0).AddY(1);
                else
                    return transform.position.AddX(-1)
                        .Y(Game.Hero.transform.position.y);
            }
        }

        public void MorphActor(MonsterTypeId monsterTypeId)
        {
            // The line only finishes when the morph promise resolves; after that, dialog mode and
            // the loot and gold overrides are applied again to the minion.
            var morph = MorphToAnotherMonster.AddComponentAndMorph(_minionController, monsterTypeId, gameObject.name);
            morph.Done(() =>
            {
                SetConductorState(true);
                OverrideMonsterProperties();
                ReportFinishedOnNextFrame();
            });
            
        }

        public void ThrowProjectile(DialogLine line)
        {
            IBehaviour action;

            // Prefers the ThrowProjectiles module whose AbilityAnimationIndex matches the line,
            // and otherwise takes the first one. If the minion has none, nothing is thrown, but
            // the line still finishes.
            if (line.ThrowsProjectileAbility != null)
            {
                action = _minionController.AttachedModules
                    .Find(x => (x is ThrowProjectiles projectiles) && projectiles.AbilityAnimationIndex == line.ThrowsProjectileAbility)
                    as ThrowProjectiles ?? _minionController.AttachedModules.Find(x => x is ThrowProjectiles) as ThrowProjectiles;
            }
            else action = _minionController.AttachedModules.Find(x => x is ThrowProjectiles) as ThrowProjectiles;

            action?.Act();
            ReportFinishedOnNextFrame();
        }

        public virtual void ChangeOpacity(float value, float duration, bool waitToEnd)
        {
            // When waiting, the line finishes one frame after the fade completes.
            if (waitToEnd) LerpOpacity(value, duration, ReportFinishedOnNextFrame);
            else
            {
                LerpOpacity(value, duration);
                ReportFinishedOnNextFrame();
            }
        }

        /// <summary>
        /// Stage version of SetVisibility that also finishes the line; SetVisibility itself leaves
        /// the queue alone.
        /// </summary>
        public virtual void SetVisibilityOnStage(bool visible, bool lerpOpacity)
        {
            SetVisibility(visible, lerpOpacity);
            ReportFinishedOnNextFrame();
        }

        public void SetVisibility(bool visible, bool lerpOpacity)
        {
            Hidden = !visible;
            // A door on this actor follows the actor's visibility.
            _door?.SetHidden(!visible);
            RefreshVisibility(lerpOpacity);
        }
        
        /// <summary>
        /// The dialog interactor is disabled for the length of a battle and enabled again when it
        /// ends.
        /// </summary>
        private void BattleEnded() => SetInteractorActive(true);

        private void BattleStarted() => SetInteractorActive(false);

        private void DisableEnemyUI()
        {
            if (_minionController != null && _minionController.EnemyUI != null && _minionController.EnemyUI.gameObject.activeInHierarchy)
                _minionController.EnemyUI.HideBars();
        }

        private void OverrideAnimatorIfExist()
        {
            if (_overrideAnimationController != null)
                _conductor.SetOverrideController(_overrideAnimationController);
        }

        /// <summary>
        /// A minion handles the flip itself; otherwise the transform is scaled directly.
        /// </summary>
        private void SetXScale(float localScaleX)
        {
            if (_minionController != null)
                _minionController.SetScaleX(localScaleX);
            else transform.ScaleX(localScaleX);
        }

        /// <summary>
        /// Either applies visibility at once, or fades over 0.75 s. When fading out, the renderer
        /// is only disabled after the fade completes, because disabling it first would hide the
        /// fade.
        /// </summary>
        private void RefreshVisibility(bool lerpOpacity)
        {
            bool active = !Hidden;
            SetInteractorActive(active);

            if (!lerpOpacity)
            {
                SetSpriteRendererActive(active);
                SpriteRenderer.Alpha(active ? 1 : 0);
            }
            else
            {
                if (active)
                {
                    SetSpriteRendererActive(true);
                    LerpOpacity(1f, 0.75f);
                }
                else LerpOpacity(0f, 0.75f, () => SetSpriteRendererActive(false));
            }

            // Children are shown or hidden together with the actor, except the highlight glare,
            // which is left to the speech highlight.
            if (!ChildrenIgnoreVisibilityChanges)
            {
                foreach (Transform child in transform)
                {
                    if (HighlightGlare != null && HighlightGlare.transform == child) continue;
                    child.gameObject.SetActive(active);
                }
            }

            // Becoming visible enters dialog mode, and becoming hidden exits it, so OnStart with
            // Hidden false calls EnterDialog.
            var enteringDialog = active;
            if (enteringDialog) EnterDialog();
            else ExitDialog();
        }

        private void SetSpriteRendererActive(bool active)
        {
            if (SpriteRenderer != null) SpriteRenderer.enabled = active;
        }

        private void SetInteractorActive(bool active)
        {
            if (_dialogInteractor != null) _dialogInteractor.enabled = active;
        }

        private void LerpOpacity(float to, float time, Action onFinish = null)
        {
            // Without a sprite renderer, the tween runs on the actor's own object.
            LeanTween.alpha(SpriteRenderer != null ? SpriteRenderer.gameObject : gameObject, to, time)
                .setOnComplete(onFinish);
        }

        /// <summary>
        /// Only acts while the actor is hidden. An actor visible in the scene and hidden later by a
        /// dialog shows again when re-enabled; an actor that is visible now stays visible even if
        /// it started hidden.
        /// </summary>
        private void ResetInitialVisibility()
        {
            if (Hidden == false) return;

            Hidden = _initiallyHidden;
            RefreshVisibility(false);
        }

        /// <summary>
        /// The one-frame delay means a no-wait action finishes after the current frame, not during
        /// the call that started it.
        /// </summary>
        public void ReportFinishedOnNextFrame() => Delay.OneFrameWithCoroutine(OnLineFinished);

        public void SetUnlocked(bool unlocked)
        {
            // A false value changes nothing and only finishes the line. A true value opens the
            // door, the lock and the loot container, where they exist.
            if (unlocked)
            {
                if (_door != null) _door.UnlockAndOpen();
                if (_lock != null) _lock.UnlockAndOpen();
                if (_itemLootContainer != null) _itemLootContainer.Unlock();
            }
            
            OnLineFinished();
        }

        public void SetDoorLocked(ItemPrototypeId key)
        {
            // Both the door and the lock use the same key item.
            if (_door != null) _door.LockWithAKey(key, false);
            if (_lock != null) _lock.LockWithAKey(key, false);
            OnLineFinished();
        }

        public void DoorTraverseHero()
        {
            _door.Traverse();
            OnLineFinished();
        }

        public void AffectedBy(DialogEffect effect)
        {
            // The effect comes from the environment producer and targets the minion's monster at
            // the actor's position; its value is replaced only when the dialog effect supplies
            // one.
            CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(effect.EffectTypeId), EnvironmentProducer.Instance, _minionController.Monster, true, transform.position)
                .With(x => x.ReplaceEffectValue(effect.EffectValue.Value), effect.EffectValue.HasValue);

            OnLineFinished();
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
            OnLineFinished();
        }

        public void SetBehaviourActive(Type type, bool active)
        {
            var module = GetComponent(type) as BehaviourModule;

            // A missing module logs a warning and still finishes the line, so the dialog carries
            // on.
            if (module == null)
            {
                Debug.LogWarning($"Requested {type.Name} behaviour on {ActorName} but it was not found");
                OnLineFinished();
                return;
            }

            module.enabled = active;
            // The minion's arbiter is reset after every toggle.
            _minionController.Arbiter.Reset();
            OnLineFinished();
        }

        public void SetComponentActive(Type type, bool active)
        {
            var behaviour = GetComponent(type) as MonoBehaviour;

            if (behaviour == null)
            {
                Debug.LogWarning($"Requested {type.Name} component on {ActorName} but it was not found");
                OnLineFinished();
                return;
            }

            behaviour.enabled = active;
            OnLineFinished();
        }
        #endregion

        /// <summary>
        /// Calls made while the queue is empty are ignored. Otherwise the head, which is the action
        /// that just ran, is removed, its callback is invoked, and the next entry starts.
        /// </summary>
        protected void OnLineFinished()
        {
            if (_lineQueue.Count == 0) return;
            
            var doneLine = _lineQueue.Dequeue();
            // Read before the callback runs. If the callback queues a new line, PlayLine starts it
            // itself because the queue was empty, and starting it here as well would run it twice.
            bool wasLast = _lineQueue.Count == 0;
            doneLine.OnFinished();
            
            if (!wasLast) PlayFromQueue();
        }

        public void MonsterStatChange(MonsterStatChange changeData)
        {
            var monster = _minionController.Monster;
            // Values are clamped to the monster's limits: CurrentHp 150 with an effective MaxHp of
            // 100 becomes 100, and -5 becomes 0.
            if (changeData.CurrentHp.HasValue)
                monster.CurrentHp = Mathf.Clamp(changeData.CurrentHp.Value, 0f, monster.MaxHp.Effective);
            
            if (changeData.Stamina.HasValue)
                monster.Stamina = Mathf.Clamp(changeData.Stamina.Value, 0f, monster.MaxStamina.Effective);
            
            OnLineFinished();
        }

        public void ControlAudio(ControlAudioArgs args)
        {
            switch (args.Command)
            {
                case ControlAudioArgs.CommandType.Play:
                    _customClipsAudio.Stop();
                    // With no clip name, the first clip is used, and a warning is logged when more
                    // than one exists. A name that matches no clip logs an error and finishes the
                    // line without playing anything.
                    if (args.ClipName == null)
                    {
                        if (_audioClips.Count > 1) Debug.LogWarning("There are more than one clip on this actor. Choosing the first one as default.");
                        _customClipsAudio.clip = _audioClips[0];
                    }
                    else
                    {
                        _customClipsAudio.clip = _audioClips.FirstOrDefault(c => c.name == args.ClipName);
                        if (!_customClipsAudio.clip)
                        {
                            Debug.LogError($"No Clip with name \"{args.ClipName}\" in Stage Dialog");
                            OnLineFinished();
                            return;
                        }
                    }

                    // Loop is only changed when the args supply a value; otherwise the setting
                    // from the previous play is kept.
                    if (args.Loop != null) _customClipsAudio.loop = args.Loop.Value;
                    _customClipsAudio.Play();
                    break;
                case ControlAudioArgs.CommandType.Stop:
                    _customClipsAudio.Stop();
                    break;
                // An unknown command throws before OnLineFinished, so the line is not finished.
                default: throw new ArgumentOutOfRangeException();
            }
            OnLineFinished();
        }

        /// <summary>
        /// One table entry: a predicate that decides whether a dialog line calls for this action,
        /// and the executor that carries it out on the actor.
        /// </summary>
        private class DialogAction
        {
            public Func<DialogLine, bool> AppliesTo { get; }
            public Action<DialogActorController, DialogLine, StageDialogController> Fulfill { get; }

            public DialogAction(Func<DialogLine, bool> appliesTo, Action<DialogActorController, DialogLine, StageDialogController> fulfill)
            {
                AppliesTo = appliesTo;
                Fulfill = fulfill;
            }
        }

        /// <summary>
        /// Its extra Add overload lets the static DialogActions table be written as {predicate,
        /// executor} pairs in a collection initializer. The order of the pairs is the order in
        /// which PlayLine queues the actions of a line that matches several.
        /// </summary>
        private class DialogActionList : List<DialogAction>
        {
            public void Add(Func<DialogLine, bool> appliesTo, Action<DialogActorController, DialogLine, StageDialogController> fulfill)
            {
                Add(new DialogAction(appliesTo, fulfill));
            }
        }

        /// <summary>
        /// Проблема - синтакс подсветки ломается если в switch выбора добавлять Func
        /// </summary>
        private static readonly DialogActionList DialogActions = new DialogActionList
        {
            { AppliesTo.Speech, FulfillWith.Speech},
                    { AppliesTo.PlayAnimation, FulfillWith.Animation },
                    { AppliesTo.Turn, FulfillWith.Turn },
                    { AppliesTo.Die, FulfillWith.Die },
                    { AppliesTo.BecomeHostile, FulfillWith.BecomeHostile },
                    { AppliesTo.DropItems, FulfillWith.DropItems },
                    { AppliesTo.DropGold, FulfillWith.DropGold },
                    { AppliesTo.MorphIn, FulfillWith.MorphIn },
                    { AppliesTo.SetVisibilityOnStage, FulfillWith.SetVisibilityOnStage },
                    { AppliesTo.ThrowProjectile, FulfillWith.ThrowProjectile },
                    { AppliesTo.TurnTo, FulfillWith.TurnTo },
                    { AppliesTo.AnimatesSprites, FulfillWith.AnimatesSprites },
                    { AppliesTo.StopSpriteAnimation, FulfillWith.StopSpriteAnimation },
                    { AppliesTo.EnterDialogAnimationState, FulfillWith.EnterDialogAnimationState },
                    { AppliesTo.ExitDialogAnimationState, FulfillWith.ExitDialogAnimationState },
                    
                    { AppliesTo.SetOpen, FulfillWith.SetDoorOpen }, {AppliesTo.SetLocked, FulfillWith.SetDoorLocked },
                    { AppliesTo.TraverseHero, FulfillWith.TraverseHero },
                    { AppliesTo.EffectApplication, FulfillWith.EffectApplication },
                    { AppliesTo.SetActive, FulfillWith.SetActive },
                    { AppliesTo.ExecuteOnActor, FulfillWith.ExecuteOnActor },
                    { AppliesTo.SetBehaviourActive, FulfillWith.SetBehaviourActive },
                    { AppliesTo.SetComponentActive, FulfillWith.SetComponentActive },
                    { AppliesTo.ChangeOpacity, FulfillWith.ChangeOpacity },
                    { AppliesTo.Move, FulfillWith.Move },
                    { AppliesTo.MonsterStatChange, FulfillWith.MonsterStatChange },
                    { AppliesTo.ControlAudio, FulfillWith.ControlAudio },
        };

        /// <summary>
        /// Queue entry for one matched action: FulfillAction starts it, and OnFinished is the
        /// caller's line-finished callback, which OnLineFinished invokes after removing the entry.
        /// </summary>
        private class DialogLineData
        {
            public Action OnFinished;
            public Action FulfillAction;

            public DialogLineData(Action fulfillAction, Action onFinished)
            {
                FulfillAction = fulfillAction;
                OnFinished = onFinished;
            }
        }
    }
}
