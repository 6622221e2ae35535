/*
 * Runs a campfire that heals organic units nearby while it burns, and that flares up or goes out
 * when hit. Init builds an unkillable monster sub-object and starts an interval timer. On each
 * tick, if anything is inside the area, the timer spawns an area effect whose strength grows with
 * the fire state. Each hit rolls separately to raise the fire one step and to put it out. Putting
 * it out kills the monster, stops the timer and swaps in the fire-out and extinguished sprites.
 * The fire state and the Seen flag are saved per scene under the object's UniqueId through the
 * progress service.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Assets.CodeBase.Gameplay.EffectProcessing.Services;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.MainCamera;
using Common;
using Data;
using Data.Services;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using Mechanics;
using UniRx;
using UnityEngine;
using View.Components;
using Zenject;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    [RequireComponent(typeof(UniqueId))]
    public class Campfire : HittableObject, ISavedProgress, ISavedProgressReader
    {
        /// <summary>
        /// The numeric values matter: HealValue casts the state to int, and FireUp steps it with
        /// ++, so the order Extinguished &lt; Normal &lt; Enkindled &lt; Strong must hold.
        /// </summary>
        public enum FireState
        {
            Extinguished = -1,
            Normal = 0,
            Enkindled = 1,
            Strong = 2
        }

        [HideInInspector]
        public event Action StateChanged;
        [HideInInspector]
        public event Action BecameSeen;

        public ParticleSystem EnkindleParticles;
        /// <summary>
        /// Becomes true the first time the sprite is visible to the UI camera, and is saved, so
        /// BecameSeen fires at most once per campfire across loads.
        /// </summary>
        public bool Seen;
        public CheckSpriteVisible CheckVisible;
        public AudioSource AudioSource;

        [Serializable]
        public class CampfireSound
        {
            public FireState FireState;
            public AudioClip AudioClip;
        }

        /// <summary>
        /// SetStateAudio searches this list for the first entry matching the active state; a state
        /// with no entry leaves the campfire silent.
        /// </summary>
        public List<CampfireSound> SoundsForState;
        private const float AffectIntervalSeconds = 1.25f;
        /// <summary>
        /// Static, so every campfire shares one imprint; Init builds it the first time it runs.
        /// </summary>
        private static EffectImprint _healImprint;
        /// <summary>
        /// DestroyChance and FireUpChance are rolled independently on every hit, so a single hit
        /// can do both.
        /// </summary>
        private const float DestroyChance = 0.1f;
        private const float FireUpChance = 0.3f;
        /// <summary>
        /// Radius passed both to the AoeSystem.Overlap check and to AddAoe, so the "anyone near"
        /// test and the heal area match.
        /// </summary>
        private const int AOE = 250;
        public AudioClip FireUpSound;

        /// <summary>
        /// Example: Normal (0) gives 2, Enkindled (1) gives 4.5, Strong (2) gives 7.
        /// </summary>
        private float HealValue => 2f + 2.5f * (int) _activeState;

        public FireState ActiveState
        {
            get => _activeState;
            // Only a real change raises StateChanged; assigning the current state does nothing.
            set
            {
                if (_activeState == value)
                    return;

                _activeState = value;
                StateChanged?.Invoke();
            }
        }

        /// <summary>
        /// Normal until LoadProgress applies a saved state.
        /// </summary>
        private FireState _activeState = FireState.Normal;

        [SerializeField] private Sprite[] _enkindledSprites;
        [SerializeField] private Sprite[] _strongfireSprites;
        [SerializeField] private Sprite[] _fireOutSprites;
        [SerializeField] private Sprite[] _extinguishedSprites;
        [SerializeField] private SpriteFX _fireUpFx;
        [SerializeField] private SpriteFX _campfireFx;
        /// <summary>
        /// Kept so Extinguish can stop the heal ticks; AddTo(this) also disposes it when the
        /// GameObject is destroyed.
        /// </summary>
        private IDisposable _effectTimer;
        private UniqueId _uniqueId;
        private IProgressService _progressService;
        private CameraController _cameras;

        [Inject]
        public void Construct(IProgressService progressService, CameraController cameras)
        {
            _cameras = cameras;
            _progressService = progressService;
        }

        /// <summary>
        /// _uniqueId is fetched before registering because LoadProgress and UpdateProgress read its
        /// Id.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            _uniqueId = GetComponent<UniqueId>();
            _progressService.Register(this);
            PlayOnAwakeIfNotExtinguished();
        }

        /// <summary>
        /// Replaces the base Update; once Seen is true, visibility is no longer checked.
        /// </summary>
        public override void Update()
        {
            if (Seen == false && CheckVisible.IsVisible(_cameras.UICamera))
            {
                Seen = true;
                BecameSeen?.Invoke();
            }
        }

        private void OnDestroy()
        {
            _progressService.Unregister(this);
        }

        /// <summary>
        /// Fully replaces HittableObject.Init. There is no Initialized guard, and no missing-object
        /// setup, layer change or battle registration happens here. The base OnAwake calls it
        /// through the virtual call.
        /// </summary>
        public override void Init()
        {
            _healImprint = _healImprint ?? HealImprint();
            Parent.HideEffectMessages = true;
            InitMonsterSub("Campfire");
            InitEffect();
            Initialized = true;
        }

        private void InitEffect()
        {
            _effectTimer = Observable.Interval(TimeSpan.FromSeconds(AffectIntervalSeconds))
                .Subscribe(_ => AffectInAoe())
                .AddTo(this);
        }

        /// <summary>
        /// Skips the tick when the overlap finds nothing, so no effect entity is created for an
        /// empty area.
        /// </summary>
        private void AffectInAoe()
        {
            if (NobodyNear()) return;

            CreateEffectEntity.AsEffect(
                    _healImprint,
                    Monster,
                    true,
                    transform.position,
                    HealValue)
                .AddAoe(AOE);
        }

        /// <summary>
        /// After the base sets up the monster, absorb is set to int.MaxValue and the monster is
        /// immortalized, so hits never kill it. The only way it dies is Monster.Kill in Extinguish.
        /// </summary>
        protected override void InitMonsterSub(string monsterName = "Hittable")
        {
            base.InitMonsterSub(monsterName);
            Parent.Monster.MainStats[StatsMain.Absorb].Base = int.MaxValue;
            Parent.Monster.Immortalize();
            Parent.Monster.DamageTaken += Monster_DamageTaken;
        }

        /// <summary>
        /// Treats the Overlap result as a count of things within AOE of the campfire.
        /// </summary>
        private bool NobodyNear()
        {
            var c = AoeSystem.Overlap(transform.position, AOE);

            return c == 0;
        }

        /// <summary>
        /// Example: a roll of 0.2 passes the 0.3 fire-up check, and a second roll of 0.05 passes
        /// the 0.1 check. The fire first steps up, then Extinguish overrides it to Extinguished.
        /// </summary>
        private void Monster_DamageTaken(TakenDamage obj)
        {
            EnkindleParticles.Play();
            FireUp(UnityEngine.Random.Range(0f, 1f) <= FireUpChance);
            Extinguish(UnityEngine.Random.Range(0f, 1f) <= DestroyChance, true);
        }

        /// <summary>
        /// Steps the state up and clamps it at Strong. Normal becomes Enkindled, then Strong, then
        /// stays Strong. The sprites and looping sound are then refreshed.
        /// </summary>
        private void FireUp(bool when)
        {
            if (when == false)
                return;

            _fireUpFx.Play();
            PlayFireUpSound();

            ActiveState++;

            if (ActiveState >= FireState.Strong)
                ActiveState = FireState.Strong;

            SetState();
        }

        /// <summary>
        /// Turns off looping and stops the current clip before the one-shot; SetState afterwards
        /// starts the new state's loop again.
        /// </summary>
        private void PlayFireUpSound()
        {
            AudioSource.loop = false;
            AudioSource.Stop();
            AudioSource.PlayOneShot(FireUpSound);
        }

        /// <summary>
        /// There is no branch for Normal, so in that state the current looping sprites are left as
        /// they are.
        /// </summary>
        private void SetState()
        {
            if (ActiveState == FireState.Extinguished)
                _campfireFx.LoopingSprites = _extinguishedSprites;

            if (ActiveState == FireState.Enkindled)
                _campfireFx.LoopingSprites = _enkindledSprites;

            if (ActiveState >= FireState.Strong)
                _campfireFx.LoopingSprites = _strongfireSprites;

            SetStateAudio();
        }

        private void SetStateAudio()
        {
            var sound = SoundsForState.Find(x => x.FireState == ActiveState);

            if (sound != null)
            {
                AudioSource.clip = sound.AudioClip;
                AudioSource.loop = true;
                AudioSource.Play();
            }
            else
            {
                AudioSource.Stop();
            }
        }

        /// <summary>
        /// withSound is false when LoadProgress restores a saved fire, so loading stays silent. The
        /// order matters: the looping FX is stopped before the fire-out sprites play once, then the
        /// extinguished sprites loop.
        /// </summary>
        private void Extinguish(bool when, bool withSound)
        {
            if (when == false)
                return;

            if (withSound)
                PlayFireUpSound();

            ActiveState = FireState.Extinguished;
            Monster.Kill();
            _effectTimer?.Dispose();

            _campfireFx.StopLoopingWithChildren();

            _campfireFx.OnSprites = _fireOutSprites;
            _campfireFx.LoopingSprites = _extinguishedSprites;
            _campfireFx.Play();
        }

        /// <summary>
        /// The heal only runs on the initiating instance. For organic targets it spawns a plain
        /// Heal with the imprint's effect value and strips any affection-FX prefab and sound paths.
        /// Every target, organic or not, gets the effect id marked as processed.
        /// </summary>
        private EffectImprint HealImprint()
        {
            return new EffectImprint(EffectKind.BloodVibrance)
            {
                EffectValue = 1,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (self.Target.Substance.Is(Substance.Organic))
                    {
                        CreateEffectEntity.AsEffect(
                                Assets.CodeBase.StaticData.Repositories.Effects.Simple.Heal(),
                                self.Producer,
                                self.Target,
                                true)
                            .ReplaceEffectValue(self.EffectValue)
                            .Do(
                                x => x.RemoveAffectionFxPrefabPath(),
                                x => x.hasAffectionFxPrefabPath)
                            .Do(
                                x => x.RemoveSoundFxPath(),
                                x => x.hasSoundFxPath);
                    }
                    
                    return self.EffectId.AsProcessed().AsList();
                }
            };
        }

        /// <summary>
        /// The campfire state is looked up by scene name and UniqueId. The saved state is applied
        /// through the setter, so StateChanged fires only if the state differs. Visuals and audio
        /// are then refreshed, and a saved Extinguished runs Extinguish silently, which also stops
        /// the heal timer.
        /// </summary>
        public void LoadProgress(ProgressData progress)
        {
            var save = progress.DungeonData.GetDungeonState(gameObject.scene.name).GetCampfireState(_uniqueId.Id);
            ActiveState = save.FireState;
            Seen = save.Seen;
            SetState();
            Extinguish(ActiveState == FireState.Extinguished, false);
            PlayOnAwakeIfNotExtinguished();
        }

        private void PlayOnAwakeIfNotExtinguished() =>
            AudioSource.playOnAwake = !(ActiveState == FireState.Extinguished);

        /// <summary>
        /// Overwrites this campfire's entry in the current scene's dictionary with a new state
        /// snapshot.
        /// </summary>
        public void UpdateProgress(ProgressData progress) => 
            progress.DungeonData.GetDungeonState(gameObject.scene.name).CampfireStates[_uniqueId.Id] =
                new CampfireState(ActiveState, Seen);
    }
}
