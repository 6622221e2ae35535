/*
 * Base for scene objects that can be hit. In Awake it builds a Monster sub-object on a parent
 * MinionController, creating the controller, its graphics and a hit detector child if they are
 * missing. It fills the monster's stats from inspector fields and registers it in battle. Damage
 * plays the hit FX between idle FX loops. Death disables the controller, raises OnDestroyed and
 * can destroy the object on the next frame. Subclasses change this by overriding Init,
 * InitMonsterSub and OnMonsterSubKilled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Analytics;
using Assets.CodeBase.Common.Dependant;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components.DFX;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Dependant;
using Gameplay.Combat.Attacks;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.StaticData.Data;
using Common;
using Data.Services;
using Mechanics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using View.Components.VisualFx;
using Toughness = Mechanics.Toughness;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class HittableObject : EnemyDependant
    {
        public string MonsterName;
        public bool DestroyOnMonsterSubKilled = true;
        public bool DontDestroyOnBattleCleanup = true;
        public HitBoxData HitBoxData;
        public Substance Substance = Substance.Wood;
        public bool HideDamageValues;
        public bool LeaveLayer = false;
        public Toughness Toughness = Toughness.Light;
        public float DamageModifier;
        public VisualFx HitFx;
        /// <summary>
        /// When false, Armor and the five Resist fields are ignored: armor base becomes 0 and each
        /// resistance base becomes 1.
        /// </summary>
        [FormerlySerializedAs("SkipImmunity")] public bool NoElementalImmunity;
        public float Armor = 0;
        public float ResistBlood = 0;
        public float ResistRadiance = 0;
        public float ResistFire = 0;
        public float ResistPoison = 0;
        public float ResistIce = 0;
        public bool AffectedByEffects;
        /// <summary>
        /// Only used when AffectedByEffects is true; it is turned into an immunity list of every
        /// other EffectTypeId.
        /// </summary>
        public List<EffectTypeId> WhitelistedEffects;
        public float MaxHp = 1;
        protected bool Initialized = false;
        public VisualFx IdleFx;
        public UnityEvent OnDestroyed;

        public bool IsTough => Toughness == Toughness.Tough || Toughness == Toughness.SuperTough;

        /// <summary>
        /// A missing IdleFx falls back to a VisualFx on this object. Init runs here in Awake, so
        /// Parent and its Monster exist before Start-phase subscribers such as PackSpawnOnDestroy
        /// read them.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();

            if (!IdleFx)
            {
                IdleFx = GetComponent<VisualFx>();
            }

            Init();
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            if (Parent.Graphics.SrEnemy != null)
                Parent.Graphics.SrEnemy.sprite = null;
        }

        /// <summary>
        /// Missing objects must be created first, because InitMonsterSub writes to Parent. The
        /// Initialized flag makes repeated calls no-ops.
        /// </summary>
        public virtual void Init()
        {
            if (Initialized)
                return;

            InitMissingObjects();
            InitMonsterSub(!string.IsNullOrWhiteSpace(MonsterName) ? MonsterName : "Hittable Object");

            if (LeaveLayer == false)
                gameObject.SetLayer("Hittable");

            Parent.HideDamageValues = HideDamageValues;
            // Effect messages are shown only for objects that effects can affect.
            Parent.HideEffectMessages = !AffectedByEffects;
            Parent.RegisterInBattle();
            Initialized = true;
        }

        /// <summary>
        /// The second argument to With is a condition. Hitbox vertices are copied only when
        /// HitBoxData is set, and the tough damage modifier only when it is above zero. Objects not
        /// affected by effects get full effect immunity.
        /// </summary>
        protected virtual void InitMonsterSub(string monsterName)
        {
            Parent.SetMonster(new Monster(monsterName, MaxHp, null, MonsterTypeId.Unknown)
                .With(x => x.HitboxVertices = HitBoxData.Vertices, HitBoxData != null)
                .With(x => x.BehaviourModules?.Clear())
                .With(x => x.MainStats[StatsMain.Armor].Base = NoElementalImmunity ? Armor : 0)
                .With(x => x.MainStats[StatsMain.ResistBlood].Base = NoElementalImmunity ? ResistBlood : 1)
                .With(x => x.MainStats[StatsMain.ResistRadiance].Base = NoElementalImmunity ? ResistRadiance : 1)
                .With(x => x.MainStats[StatsMain.ResistFire].Base = NoElementalImmunity ? ResistFire : 1)
                .With(x => x.MainStats[StatsMain.ResistIce].Base = NoElementalImmunity ? ResistIce : 1)
                .With(x => x.MainStats[StatsMain.ResistPoison].Base = NoElementalImmunity ? ResistPoison : 1)
                .With(x => x.State.AddEffectImmune(), AffectedByEffects == false)
                .With(x => x.State.RemoveReplenishingHp())
                .With(x => x.State.IsReplenishingStamina = false)
                .With(x => x.Toughness = Toughness)
                .With(x => x.ToughDamageModifier = DamageModifier, DamageModifier > 0)
                .With(x => x.Substance = Substance));

            // Example: if the enum holds A, B and C and the whitelist is {A}, the monster becomes
            // immune to B and C.
            if (AffectedByEffects && WhitelistedEffects.IsNullOrEmpty() == false)
                Parent.Monster.State.ImmunityToEffects = BlacklistedEffects();

            // These subscriptions are removed in CleanUp.
            Parent.MonsterKilled += OnMonsterSubKilled;
            Parent.Monster.DamageTaken += OnMonsterSubTakenDamage;
            Parent.DontDestroyOnBattleCleanup = DontDestroyOnBattleCleanup;
        }

        /// <summary>
        /// The added EnemyGraphics draws with this object's SpriteRenderer. The HitDetector child
        /// copies this object's layer and tag and is reset to a local zero position.
        /// </summary>
        private void InitMissingObjects()
        {
            if (Parent == null)
            {
                Parent = gameObject.AddComponent<MinionController>();
            }

            if (Parent.Graphics == null)
            {
                Parent.Graphics = Parent.gameObject.AddComponent<EnemyGraphics>();
                Parent.Graphics.SrEnemy = GetComponent<SpriteRenderer>();

                if (Parent.Graphics.Parent == null)
                    Parent.Graphics.Parent = Parent;
            }

            if (Parent.HitDetector == null)
            {
                var hitDetector = new GameObject("HitDetector")
                    .With(x => x.transform.SetParent(Parent.transform))
                    .With(x => x.transform.SetUnityZAndScale())
                    .With(x => x.transform.ResetToLocalZero())
                    .With(x => x.layer = gameObject.layer)
                    .With(x => x.tag = gameObject.tag)
                    .AddComponent<EnemyHitDetector>();
                Parent.HitDetector = hitDetector;
            }
        }

        /// <summary>
        /// Destruction is deferred by a coroutine, which can only start on an active object, so an
        /// inactive object is left in place.
        /// </summary>
        protected virtual void OnMonsterSubKilled(MonsterKilledArgs e)
        {
            Parent.enabled = false;
            OnDestroyed?.Invoke();

            if (DestroyOnMonsterSubKilled)
                if (gameObject && gameObject.activeInHierarchy)
                    StartCoroutine(DoDestroyOnNextFrame());
        }

        private List<EffectTypeId> BlacklistedEffects()
        {
            return Enum.GetValues(typeof(EffectTypeId)).Cast<EffectTypeId>().Except(WhitelistedEffects).ToList();
        }

        /// <summary>
        /// Ignored when there is no HitFx or the monster is already dead. The idle FX pauses during
        /// the hit FX and resumes in its completion callback.
        /// </summary>
        private void OnMonsterSubTakenDamage(TakenDamage takenDamage)
        {
            if (!HitFx || Monster.IsDead) return;

            if (IdleFx)
            {
                IdleFx.StopLoopingWithChildren();
            }

            HitFx.PlayWithChildren(() =>
            {
                if (IdleFx)
                {
                    IdleFx.Play();
                }
            });
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Parent.Monster.DamageTaken -= OnMonsterSubTakenDamage;
            Parent.MonsterKilled -= OnMonsterSubKilled;
        }

        /// <summary>
        /// Destroys the GameObject one frame after the monster's death.
        /// </summary>
        private IEnumerator DoDestroyOnNextFrame()
        {
            yield return null;
            Destroy(gameObject);
        }
    }
}
