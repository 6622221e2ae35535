/*
 * Drives one enemy on screen: it binds a Monster model to its graphics, animation conductor, hit
 * detector and sound parts, and mirrors that model into Entitas entities that systems read.
 * SetMonster is the entry point: it attaches behaviours, subscribes to damage and interrupt events
 * and creates the main entity plus optional replenish entities. Each frame, Update syncs stagger,
 * stamina and position flags onto the entity and watches for death. On death, the kill is
 * reported, the object is removed from the battle registers, its entities are released and gold
 * and item loot are dropped. SwapMonster and SwapEnemyParts let the same controller morph into
 * another monster or borrow another controller's visual parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Abstract;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Sirenix.Serialization;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.BehaviourModules.Imprints;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Battles;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using CodeBase.Settings;
using CodeBase.View.Abstract;
using CodeBase.View.Controllers.Enemies;
using Common;
using Common.Extensions;
using DG.Tweening;
using Gameplay;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using Gameplay.Managers.Loot;
using Gameplay.Mechanics.Loot.Lootables;
using InControl;
using Infrastructure.InputService;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;
using View.Controllers.Enemies.Sound;
using Zenject;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    /// <summary>
    /// Registered by InstanceId in the battle's affectable and enemy registers, so the id must stay
    /// fixed between registering and CleanUp.
    /// </summary>
    public class MinionController : ControllerBase, IAffectableContainer, IFrontOrderable, IGameMonster, IRipostable, ILootContext, IHitDetectorProvider
    {
        [SerializeField]
        private EnemyUI _enemyUI;
        [SerializeField]
        private EnemyGraphics _graphics;
        [SerializeField]
        private EnemyConductor _conductor;
        [SerializeField]
        private EnemyHitDetector _hitDetector;
        [SerializeField]
        private DefenceFocusPoint _defenceFocusPoint;
        [SerializeField]
        private EnemySound _enemySound;
        [SerializeField]
        private Transform _nailedTransform;
        public int InstanceId { get; private set; }
        /// <summary>
        /// An explicit OverridenOrder wins over the sprite order reported by the graphics.
        /// </summary>
        public int Order => OverridenOrder ?? _graphics.Order;
        public bool SuppressDeathFx { get; set; }
        public AbilityArbiter Arbiter { get; private set; }
        public event Action<MonsterKilledArgs> MonsterKilled;
        public Action OnEnteredBattle;
        /// <summary>
        /// Retained with this controller as owner in CreateMinionEntity and set to null by
        /// ReleaseEntities, so every later access must tolerate null.
        /// </summary>
        public GameEntity MinionEntity;

        private GameEntity _hpReplenishEntity;
        private GameEntity _staminaReplenishEntity;
        public EnemyUI EnemyUI => _enemyUI;
        public EnemyGraphics Graphics { get => _graphics; set => _graphics = value; }
        public EnemyConductor Conductor { get => _conductor; set => _conductor = value; }
        public EnemyHitDetector HitDetector { get => _hitDetector; set => _hitDetector = value; }
        public DefenceFocusPoint DefenceFocusPoint { get => _defenceFocusPoint; set => _defenceFocusPoint = value; }
        public EnemySound Sound { get => _enemySound; set => _enemySound = value; }

        public Transform NailedTransform
        {
            get
            {
                // Uses Unity's object truthiness, so a destroyed or unassigned nailed transform
                // falls back to the root transform.
                if (!this._nailedTransform)
                    return this.transform;
                return _nailedTransform;
            }
        }

        public Vector3 WorldPosition
        {
            get => transform.position;
            set => transform.position = value;
        }
        public int? OverridenOrder;
        public bool DontDestroyOnBattleCleanup;
        public bool HideDamageValues;
        public bool HideEffectMessages;

        public Monster Monster { get; set; }
        public bool IsActive { get; set; }
        public IAffectable Affectable => Monster;
        /// <summary>
        /// Reads false whenever the conductor is missing or inactive, so a hidden conductor never
        /// reports a parried state.
        /// </summary>
        private bool Staggered => Conductor != null && Conductor.gameObject.activeInHierarchy && Conductor.IsInParriedState();

        public List<IBehaviour> AttachedModules { get; private set; }
        public Animator Animator => GetComponentInChildren<Animator>();
        public IHitDetector GetHitDetector() => HitDetector;
        public ISettings GameSettings { get; private set; }
        private IItemStatsGenerator _itemStatsGenerator;
        private InputService _inputService;
        private bool _highlightOutline;
        private ISettings _settings;

        /// <summary>
        /// Zenject injection can run before or after SetMonster; loot is rolled here only if a
        /// Monster is already set, and SetMonster rolls only if the generator is already injected,
        /// so loot is rolled once in either order.
        /// </summary>
        [Inject]
        [UsedImplicitly]
        private void Construct(ITime time, IItemStatsGenerator itemStatsGenerator, InputService inputService, ISettings settings)
        {
            _settings = settings;
            Arbiter = new AbilityArbiter(this, time);
            _itemStatsGenerator = itemStatsGenerator;
            _inputService = inputService;

            if (Monster != null)
                _itemStatsGenerator.RollLoot(Monster.Loot);

            GameSettings = settings;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            InstanceId = GetInstanceID();
            DisableIfNoVitalComponents();
        }

        /// <summary>
        /// Falls back to the global time source when injection never ran, because Update needs an
        /// arbiter.
        /// </summary>
        protected override void OnStart()
        {
            Battle.AffectableRegister[InstanceId] = this;
            if (Arbiter == null) Arbiter = new AbilityArbiter(this, Common.Game.Time);
        }

        /// <summary>
        /// Does nothing until SetMonster has supplied a model.
        /// </summary>
        public override void Update()
        {
            if (Monster == null)
                return;

            Arbiter?.Update();

            if (MinionEntity != null)
                MinionEntity.isStaggered = Staggered;

            // The stamina entity exists only for monsters that replenish stamina on setup;
            // IsSafeEnabled skips it otherwise.
            if (_staminaReplenishEntity.IsSafeEnabled())
                _staminaReplenishEntity.isReplenishingStamina = Monster.State.IsReplenishingStamina;

            UpdateWorldPositionOnEntity();

            // IsActive makes the kill handling run once: OnMonsterKilled is followed by
            // Deactivate, so later frames only repeat the deactivate and hit detector cleanup.
            if (Monster.IsDead)
            {
                if (IsActive)
                    OnMonsterKilled();

                Deactivate();
                HitDetector.CleanUp();
                return;
            }

            CheckHighlight();
        }

        private void CheckHighlight()
        {
            // Loot highlight is shown only outside battle and only while the input service asks
            // for it.
            bool highlight = _inputService != null && _inputService.HighlightLoot && !Common.Game.Battle.HasBegan;
            // The outline is pushed to the graphics only when the wanted state changes, not every
            // frame.
            if (_highlightOutline == highlight) return;

            _highlightOutline = highlight;
            Graphics.SetInteractableOutline(_highlightOutline);
        }

        /// <summary>
        /// Drops all kill subscribers before releasing, so destroying the object raises no late
        /// kill events.
        /// </summary>
        protected override void OnDestroying()
        {
            MonsterKilled = null;
            ReleaseEntities(true);
            base.OnDestroying();
        }

        /// <summary>
        /// Call order matters: behaviours are attached before events are hooked up, and Appearance
        /// is assigned before CreateMinionEntity, because the entity copies Graphics and other
        /// model data at creation. Returns this for chaining.
        /// </summary>
        public MinionController SetMonster(Monster monster)
        {
            // Stops coroutines started for any earlier monster before the new one takes over.
            StopAllCoroutines();

            Monster = monster;

            SetupBehaviours();

            Monster.DamageTaken += Monster_DamageTaken;
            Monster.Interrupted += Monster_Interrupted;
            RefreshAnimations();
            Monster.Appearance = _graphics;

            _itemStatsGenerator?.RollLoot(Monster.Loot);
            Monster.SetImmortal(monster.Immortal);
            Monster.SetInvulnerable(monster.Invulnerable);

            CreateMinionEntity();
            CreateHpReplenishEntity();
            CreatePoiseReplenishEntity();
            RefreshSounds();
            return this;

            // Only monsters whose state says they replenish HP get a separate entity flagged for
            // replenishment with its cooldown already up.
            void CreateHpReplenishEntity()
            {
                if (Monster.State.IsReplenishingHp)
                {
                    _hpReplenishEntity = Entitas.CreateEntity.Empty()
                        .AddAffectable(Monster)
                        .With(x => x.isReplenishingHp = true)
                        .With(x => x.isCooldownUp = true);
                }
            }

            // Same pattern for stamina; Update later keeps the flag on this entity in step with
            // the monster state.
            void CreatePoiseReplenishEntity()
            {
                if (Monster.State.IsReplenishingStamina)
                {
                    _staminaReplenishEntity = Entitas.CreateEntity.Empty()
                        .AddAffectable(Monster)
                        .With(x => x.isReplenishingStamina = true)
                        .With(x => x.isCooldownUp = true);
                }
            }
        }

        /// <summary>
        /// The model morphs in place, so the entity and event subscriptions set up for it stay
        /// valid. With behavioursStays the old modules are kept and SetupBehaviours still adds the
        /// new monster's modules to the list. Behaviour setup, hitbox initialisation and the loot
        /// roll wait one frame, while UI positions, animations and sounds refresh at once.
        /// </summary>
        public void SwapMonster(Monster newMonster, bool behavioursStays = false, bool forceToIdle = false)
        {
            Monster.MorphTo(newMonster);
            HitDetector.CleanUp();
            if (!behavioursStays)
                ClearBehaviours();

            Delay.OneFrame(SetupBehaviours);
            Delay.OneFrame(HitDetector.InitializeHitbox);
            Delay.OneFrame(() => _itemStatsGenerator?.RollLoot(Monster.Loot));
            this.EnemyUI.RefreshUIPositions();
            RefreshAnimations(forceToIdle);
            RefreshSounds();
        }

        public void SwapEnemyParts(MinionController other)
        {
            // Sorting and mirroring are read from the current graphics before they are replaced,
            // so the borrowed parts take this enemy's draw order and facing.
            int sortingLayerId = _graphics.SrEnemy.sortingLayerID;
            int sortingOrder = _graphics.SrEnemy.sortingOrder;
            bool mirrored = _graphics.transform.localScale.x <= 0;

            _graphics = other._graphics;
            _conductor = other._conductor;
            _hitDetector = other._hitDetector;
            _defenceFocusPoint = other._defenceFocusPoint;
            _enemySound = other._enemySound;
            _nailedTransform = other._nailedTransform;

            _graphics.SrEnemy.sortingLayerID = sortingLayerId;
            _graphics.SrEnemy.sortingOrder = sortingOrder;

            // Re-points every dependant part found under this object to this controller, including
            // the ones that came with the borrowed parts.
            foreach (var mod in GetComponentsInChildren<EnemyDependant>())
                mod.Parent = this;

            // Turn mirrors from the root scale, so the new graphics face the same way the old ones
            // did when those were flipped (x scale zero or less).
            if (mirrored)
                Turn();
        }

        public void CleanupEnemyPartsForSwap()
        {
            _hitDetector.CleanUp();
            _conductor.CleanUp();
        }

        /// <summary>
        /// Deactivate after OnMonsterKilled keeps Update from reporting the same death a second
        /// time.
        /// </summary>
        public void KillMonster()
        {
            Monster.Kill();
            OnMonsterKilled();
            Deactivate();
        }

        /// <summary>
        /// Steps run in this order because RemoveTargetingComponents needs MinionEntity, which
        /// ReleaseEntities then clears. The GameObject is destroyed only when destroyAfter is set,
        /// and the entity is destroyed with it.
        /// </summary>
        public void CleanUp(bool destroyAfter = false)
        {
            CleanUpMonster();
            Conductor?.CleanUp();
            if (Battle.EnemyRegister.ContainsKey(InstanceId))
                Battle.EnemyRegister.Remove(InstanceId);
            Battle.AffectableRegister.Remove(InstanceId);

            RemoveTargetingComponents(MinionEntity);
            CleanStatuses();
            ReleaseEntities(destroyAfter);

            if (destroyAfter)
                Destroy(gameObject);
        }

        /// <summary>
        /// Statuses are only flagged as unapplied here, not removed, so the actual removal happens
        /// wherever that flag is read.
        /// </summary>
        public void CleanStatuses()
        {
            foreach (var status in Monster.AllStatuses())
                status.isUnapplied = true;
        }

        public void Activate() => IsActive = true;
        public void Deactivate() => IsActive = false;

        /// <summary>
        /// Blocks ripostes until the stagger animation finishes; the callback uses a null check
        /// because the entity may have been released while the animation played.
        /// </summary>
        public void Stagger()
        {
            MinionEntity.isDisabledForRiposte = true;
            Conductor.PlayStaggered().Done(() => MinionEntity?.With(x => x.isDisabledForRiposte = false));
        }

        public void AnimateBeingRiposted() => Conductor.PlayRiposted();

        private bool _enteredBattle;

        /// <summary>
        /// Idempotent: later calls return early. Activates the enemy, adds targeting components and
        /// raises OnEnteredBattle one frame later.
        /// </summary>
        public void EnteredBattle()
        {
            if (_enteredBattle)
                return;

            _enteredBattle = true;
            Activate();
            RefreshTargetingComponentsOnEntity();

            Delay.OneFrame(() => OnEnteredBattle?.Invoke());
        }

        public void RegisterInBattle()
        {
            Battle.EnemyRegister[InstanceId] = this;
        }

        /// <summary>
        /// Replace adds a missing component or overwrites an existing one. The optional components
        /// are written only when the model has a value, so a value set by an earlier monster stays
        /// on the entity when the new one has none.
        /// </summary>
        public void RefreshMinionEntity() =>
            MinionEntity
                .ReplaceAffectable(Monster)
                .ReplaceAppearance(Graphics)
                .ReplaceAffectableId(Monster.Id)
                .ReplaceRipostable(this)
                .ReplaceGameMonster(this)
                .ReplaceWorldPosition(WorldPosition)
                .ReplaceFrontOrderable(this)
                .With(x => x.ReplaceToughness(Monster.Toughness))
                .With(x => x.ReplaceToughDamageModifier(Monster.ToughDamageModifier.Value), when: Monster.ToughDamageModifier.HasValue)
                .With(x => x.ReplaceFullscreenDeathFx(Monster.FullscreenDeathFx), when: Monster.FullscreenDeathFx != null)
                .With(x => x.ReplaceSpawnOnDeathPlayed(Monster.SpawnOnDeathPlayed), when: Monster.SpawnOnDeathPlayed != null)
                .With(x => x.ReplaceConductor(_conductor), when: _conductor != null);

        /// <summary>
        /// Pivot and lock-target parent both point at the main sprite's transform, and the defence
        /// pivot at the focus point; these are the components CleanUp removes again.
        /// </summary>
        public void RefreshTargetingComponentsOnEntity() =>
            MinionEntity
                .With(x => x.ReplacePivotTransform(Graphics.SrEnemy.transform))
                .With(x => x.ReplaceDefencePivotTransform(this.DefenceFocusPoint.DefencePivot))
                .With(x => x.ReplaceLockTargetParent(Graphics.SrEnemy.transform))
                .With(x => x.isLockTarget = true);

        private void CreateMinionEntity()
        {
            MinionEntity = Entitas.CreateEntity.Empty();
            // Retaining with this controller as owner keeps the entity alive until ReleaseEntities
            // releases it with the same owner.
            MinionEntity.Retain(this);
            RefreshMinionEntity();
        }

        private void RemoveTargetingComponents(GameEntity from)
        {
            if (MinionEntity == null) return;

            // Each removal is guarded by its has-check, because removing a component the entity
            // lacks is not allowed.
            from
                .With(x => x.RemovePivotTransform(), when: from.hasPivotTransform)
                .With(x => x.RemoveDefencePivotTransform(), when: from.hasDefencePivotTransform)
                .With(x => x.isLockTarget = false)
                .With(x => x.RemoveLockTargetParent(), when: from.hasLockTargetParent);
        }

        private void UpdateWorldPositionOnEntity()
        {
            // Only x and y are compared, so a change in z alone is not written to the entity.
            if (MinionEntity.IsDestroyedOrNull()) return;
            if (MinionEntity.WorldPosition.x == WorldPosition.x && MinionEntity.WorldPosition.y == WorldPosition.y) return;

            // Writes into the existing component's value rather than replacing the component.
            MinionEntity.worldPosition.Value = WorldPosition;
        }

        private void UpdateLockTargetPositionOnEntity()
        {
            if (MinionEntity == null) return;

            Vector3 lockTargetPosition = HitDetector.LockTarget().position;

            if (MinionEntity.PivotTransform.position.x == lockTargetPosition.x && MinionEntity.PivotTransform.position.y == lockTargetPosition.y)
                return;

            MinionEntity.worldPosition.Value = WorldPosition;
        }

        private void CleanUpMonster()
        {
            if (Monster == null) return;

            Monster.DamageTaken -= Monster_DamageTaken;
            Monster.Interrupted -= Monster_Interrupted;
            Monster.CleanUp();
            ClearBehaviours();
        }

        private void ReleaseEntities(bool andDestroy)
        {
            // Releases ownership first; the main entity is destroyed only when asked, while both
            // replenish entities are always destroyed.
            MinionEntity?.Release(this);
            if (andDestroy)
                MinionEntity?.SafeDestroy();
            MinionEntity = null;

            _hpReplenishEntity?.SafeDestroy();
            _staminaReplenishEntity?.SafeDestroy();
            _hpReplenishEntity = null;
            _staminaReplenishEntity = null;
        }

        public void RefreshAnimations(bool forceToIdle = false)
        {
            // The riposte damage callback is wired on every refresh so a new conductor or monster
            // still reports the damage frame.
            if (Conductor == null) return;

            Conductor.RiposteFxFrameCallback = OnRiposteDamageFrame;
            // Prefab-based monsters carry their own animator setup, so only triggers are reset.
            if (Monster.Prefab != null)
            {
                ResetConductor();
                return;
            }

            // Otherwise an override controller is loaded from Resources when the model names a
            // path; with no prefab and no path nothing is reset.
            if (!Monster.OverrideAnimatorPath.IsNullOrEmpty())
            {
                var overrideController = Resources.Load<AnimatorOverrideController>(Monster.OverrideAnimatorPath);
                Conductor.SetOverrideController(overrideController);
                ResetConductor();
            }

            void ResetConductor()
            {
                Conductor.ResetAllTriggers();
                if (forceToIdle) Conductor.ForceResetToIdle();
            }
        }

        public void RefreshSounds()
        {
            if (_enemySound == null || Monster.SoundData == null)
                return;

            _enemySound.RefreshData(Monster.SoundData);
        }

        /// <summary>
        /// Flags the entity when the riposte animation reaches its damage frame, then clears the
        /// hit trigger.
        /// </summary>
        private void OnRiposteDamageFrame()
        {
            MinionEntity.isReadyForRiposteDamage = true;
            Conductor.ResetHit();
        }

        /// <summary>
        /// Hits with no actual damage are ignored entirely, so they neither wake the enemy nor play
        /// effects.
        /// </summary>
        private void Monster_DamageTaken(TakenDamage takenDamage)
        {
            if (takenDamage.ActualDamage <= 0)
                return;

            if (!IsActive)
                Activate();

            // Stores the source so ReportKilled can hand the killer to MonsterKilled subscribers.
            MinionEntity?.ReplaceLastDamageSource(takenDamage.LastSource);

            // Strong strikes on organic targets spray blood in the facing direction.
            if (takenDamage.Origin.IsStrongStrike() && takenDamage.TargetSubstance == Substance.Organic)
                Blood.PlayFront(takenDamage.WorldPos, 400, 2 * Graphics.TurnDirection);

            // Critical hits that are not ripostes add front and back blood at the nailed point
            // plus a delayed spatter.
            if (takenDamage.CritModifier > 0 && takenDamage.Origin.IsRiposte() == false)
            {
                Blood.PlayFront(NailedTransform.position, 400, Graphics.TurnDirection * Random.Range(0f, 2f) * 2f - 1f);
                Blood.PlayBackBlood(NailedTransform.position, 250, Graphics.TurnDirection * Random.Range(0f, 2f) * 2f - 1f);
                // do this simulating delay instead of pool.cosumeWithDelay so
                //the spatter spawns even if enemy is defeated
                Delay.For(0.1f, () => Blood.PlaySpatter(2, true));
            }

            _graphics.DrawDamageOverlay();

            // The hit reaction plays only from Idle, so attacks and other states are not cut short
            // by damage.
            if (Conductor != null && Conductor.State == EnemyState.Idle)
                Conductor.PlayHit();
        }

        private void Monster_Interrupted()=> Conductor?.Interrupt();

        /// <summary>
        /// ReportKilled must run first: CleanUp releases the entity and nulls MinionEntity, after
        /// which the last damage source can no longer be read.
        /// </summary>
        private void OnMonsterKilled()
        {
            ReportKilled();
            _enemyUI?.CleanUp();
            CleanUp();
            DropLoot();
            ReleaseEntities(false);

            void ReportKilled()
            {
                // The killer is passed only when the entity recorded a last damage source;
                // otherwise subscribers get null.
                MonsterKilled?.Invoke(new MonsterKilledArgs(MinionEntity?.hasLastDamageSource ?? false ? MinionEntity?.LastDamageSource : null));
                // Removal of the status display and rage bar is guarded by their has-checks.
                MinionEntity?.With(x => x.isKilled = true)
                    .With(x => x.RemoveStatusDisplay(), when: MinionEntity.hasStatusDisplay)
                    .With(x => x.RemoveRageBar(), when: MinionEntity.hasRageBar);
            }
        }

        private void DropLoot()
        {
            // Skips drops when the controller is already destroyed.
            if (this.IsDestroyedOrNull()) return;

            // Without loot data an empty container holding zero gold is used, so only the
            // monster's own gold reward remains.
            LootContainer lootByData = Monster.LootData == null
                ? new LootContainer(0)
                : Monster.LootData.Generate(this);

            var preGold = Monster.GoldReward + lootByData.Gold;
            // Gold varies by up to a quarter either way; with Unity's exclusive integer maximum,
            // preGold 100 gives Range(-25, 25), so 75 to 124 gold.
            int actualGold = preGold + UnityEngine.Random.Range(-preGold / 4, preGold / 4);
            // Gold lands left of and slightly above the enemy, items to the right.
            var basePos = new Vector2(transform.position.x - 1.25f, transform.position.y + 0.3f);

            if (Monster.RandomSpawnGold)
                RandomDropGold(actualGold, basePos);
            else
                DropGold(actualGold, basePos);

            // Gold has already been dropped separately, so it is zeroed before the container goes
            // to the item drop.
            lootByData.Gold = 0;
            DropItemLoot(lootByData);
        }

        private void RandomDropGold(int actualGold, Vector2 position)
        {
            // we need zipped random timings and gold partition to get more uniform transfer of ingame juice
            IEnumerable<(float delay, double gold)> zip =
                InstantRandom.NonUniformRandom(10, 5f).Zip(InstantRandom.NonUniformPartition(actualGold, 10, 1.5),
                    (delay, gold) => (delay, gold));

            // Ten random delays are paired with ten parts of the gold; each part drops at its
            // delay within one unit of the base position on each axis. The int cast truncates each
            // part.
            foreach ((float delay, double gold) goldByDelay in zip)
            {
                Vector2 randPosition = position + new Vector2(Random.value - 0.5f, Random.value - 0.5f) * 2;
                Delay.For(goldByDelay.delay).Done(() => DropGold((int)goldByDelay.gold, randPosition));
            }
        }

        private void DropGold(int gold, Vector2 position)
        {
            // Zero or negative amounts spawn no container.
            if (gold <= 0) return;
            EnemyPackController.GoldLootContainerPool.Get().Drop(position, gold);
        }

        private void DropItemLoot(LootContainer lootContainer)
        {
            // Leaves early when neither the monster's own loot list nor the generated container
            // has anything.
            if (Monster.Loot.IsNullOrEmpty() && lootContainer.Items.IsNullOrEmpty())
                return;

            // Only entries whose roll succeeded are added to the generated items.
            var rolledItems = Monster.Loot.Where(x => x.Rolled).Select(x => x.Item).ToList();
            lootContainer.Items.AddRange(rolledItems);
            if (lootContainer.Items.IsNullOrEmpty())
                return;

            ItemLootContainerController controller = EnemyPackController.ItemLootContainerPool.Get();

            // The pooled container is reset for z and scale, doubled in size, placed on the ground
            // right of the enemy, filled, then its image effect is played.
            controller.transform.SetUnityZAndScale();
            controller.transform.Scale(2);
            controller.PositionOnGround(new Vector2(transform.position.x + 0.75f, transform.position.y + 0.4f));
            controller.Set(lootContainer);
            controller.ImageFx.Play(null);
        }

        /// <summary>
        /// Monsters without a prefab get modules printed from their imprints; prefab monsters use
        /// the module components already on this object.
        /// </summary>
        public void SetupBehaviours()
        {
            if (Monster.Prefab == null)
                AttachBehaviours();
            else
                RegisterBehaviours();
        }

        private void AttachBehaviours()
        {
            if (Monster.BehaviourModules.IsNullOrEmpty())
                return;

            // Modules are appended to any list already present rather than replacing it.
            AttachedModules ??= new List<IBehaviour>();

            foreach (BehaviuorImprint imprint in Monster.BehaviourModules)
                AttachedModules.Add(imprint.PrintTo(this));
        }

        private void RegisterBehaviours()
        {
            AttachedModules ??= new List<IBehaviour>();
            AttachedModules.AddRange(GetComponents<BehaviourModule>());
        }

        /// <summary>
        /// Each module is cleaned up and its component destroyed before the list is emptied.
        /// </summary>
        public void ClearBehaviours()
        {
            if (AttachedModules == null) return;

            foreach (IBehaviour module in AttachedModules)
            {
                module.CleanUp();
                Destroy(module as Component);
            }

            AttachedModules.Clear();
        }

        /// <summary>
        /// Sets graphics and hit detector x scale to minus the root's x scale, so with a root scale
        /// of 1 both become -1. Passing when as false returns this unchanged, which lets callers
        /// chain it conditionally.
        /// </summary>
        public MinionController Turn(bool when = true)
        {
            if (when)
            {
                var scale = transform.localScale;
                _graphics.transform.ScaleX(-scale.x);
                _hitDetector.gameObject.transform.ScaleX(-scale.x);
            }

            return this;
        }

        /// <summary>
        /// Applies only to root objects whose name contains GenericEnemy; such an object is
        /// switched off unless it has a pack controller above it or a SingleMonster component.
        /// </summary>
        private void DisableIfNoVitalComponents()
        {
            if (!gameObject.name.Contains("GenericEnemy") || transform.parent != null)
                return;

            bool isPartOfPack = GetComponentInParent<EnemyPackController>() != null;
            bool isSingleMonster = GetComponent<SingleMonster>() != null;

            if (!isPartOfPack && !isSingleMonster)
                gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Sets an absolute scale, keeping graphics and hit detector in step so hitboxes follow the
        /// sprite.
        /// </summary>
        public void SetScaleX(float scale)
        {
            _graphics.gameObject.transform.ScaleX(scale);
            _hitDetector.gameObject.transform.ScaleX(scale);
        }

        /// <summary>
        /// Shifts sorting order and sets the layer on the main sprite and on every child renderer,
        /// inactive ones included, except those marked IgnoreOrderAdjustment. The main sprite is
        /// skipped inside the loop so it is not shifted twice: order 5 with adjustment 10 ends at
        /// 15.
        /// </summary>
        public MinionController AdjustOrder(int orderAdjustment, string layerId)
        {
            if (!_graphics.SrEnemy.GetComponent<IgnoreOrderAdjustment>())
            {
                _graphics.SrEnemy.sortingOrder += orderAdjustment;
                _graphics.SortingLayer = layerId;
            }

            var childSpriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var spriteRenderer in childSpriteRenderers)
            {
                if (spriteRenderer != _graphics.SrEnemy && !spriteRenderer.GetComponent<IgnoreOrderAdjustment>())
                {
                    spriteRenderer.sortingOrder += orderAdjustment;
                    spriteRenderer.sortingLayerName = layerId;
                }
            }

            return this;
        }
        public IItemStatsGenerator ItemStatsGenerator => _itemStatsGenerator;

        /// <summary>
        /// Both interfaces resolve to this component's own transform.
        /// </summary>
        Transform IGameMonster.transform => base.transform;
        Transform IRipostable.transform => base.transform;

        public void DropBomb()
        {
        }
    }
}
