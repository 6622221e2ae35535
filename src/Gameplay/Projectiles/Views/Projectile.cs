/*
 * A 2D projectile either glides toward a point in FixedUpdate or is thrown as a physics body. It
 * then resolves contacts in OnTriggerEnter2D by running a Reached outcome through Hit for player,
 * enemy, floor or shield. Shield contact becomes a repel, which costs RepelCost stamina, or a
 * block, which charges the hero's stamina through an effect entity at most once per projectile.
 * The State field gates hits: AffectAndNeutralize runs the reach callbacks and leaves Active, so
 * they run at most once. Unless OnRepelled is NoHitbox or IgnoreHits, a minion hitbox is linked
 * and killing that minion runs Eliminated.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Fx;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.EffectLocality;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.Items;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.Projectiles.Behaviours;
using StaticData.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Zenject;
using Common;
using Mechanics;
using Effects = Assets.CodeBase.StaticData.Repositories.Effects;
using static Assets.Entitas.CreateEntity;

namespace Gameplay.Projectiles.Views
{
    public class Projectile : ControllerBase
    {
        public Reached OnReach;
        public Reached OnBlocked;
        public Reached OnRepelledWithShield;
        /// <summary>
        /// The outcome used for an active shield repel. It is virtual so a subclass can return its
        /// own value instead of the serialized OnRepelledWithShield.
        /// </summary>
        public virtual Reached OnRepelledWithShieldAction => OnRepelledWithShield;

        public Repelled OnRepelled;

        public float AngularVelocity;
        public float BounceBackTorque = 90;
        public Sticks Sticks;
        public View.Components.VisualFx.VisualFx DestroyFx;
        public Sprite StickSprite;
        public bool IngoresFloor;
        public bool ConsidersProducer;
        public GameObject SpawnOnReachPrefab;
        /// <summary>
        /// For this many seconds after Start, shield contact neither repels nor blocks the
        /// projectile.
        /// </summary>
        public float OnSpawnIgnoresBlockFor = .2f;

        [SerializeField]
        protected Rigidbody2D _rigidbody;
        [SerializeField]
        protected SpriteRenderer _spriteRenderer;
        [SerializeField]
        private BoxCollider2D _boxCollider;

        [FormerlySerializedAs("PoiseDamageOnBlock")]
        public float StaminaDamageOnBlock;
    
        public UnityEvent OnDestroyed;

        private float _linearSpeed;
        private Vector2 _linearTarget = new(-1000, 0);
        public Action<Vector3, Collider2D> onReachedAction;
        private MinionController _controller;
        private bool _moveLinearly;

        private State _currentState;
        /// <summary>
        /// While true, RepelledWithShield and HitShield both return false.
        /// </summary>
        private bool _ignoreBlock;
        /// <summary>
        /// Set after the first block stamina charge, so later blocks skip the charge.
        /// </summary>
        private bool _staminaAffected;
        private IFxService _fxService;
        private HeroStaminaConfig _heroStaminaConfig;
        private Collider2D _producerCollider;
        private ISoundService _sounds;

        /// <summary>
        /// Zenject method injection supplies the services that Hit and Eliminated use for sounds
        /// and fx, and the stamina config that ProcessRepel and BlockedImpactImprint read.
        /// </summary>
        [Zenject.Inject]
        private void Construct(IFxService fxService, HeroStaminaConfig heroStaminaConfig, ISoundService sounds)
        {
            _sounds = sounds;
            _fxService = fxService;
            _heroStaminaConfig = heroStaminaConfig;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
        
            if (!_rigidbody)
            {
                _rigidbody = GetComponent<Rigidbody2D>();
            }

            if (!_spriteRenderer)
            {
                _spriteRenderer = GetComponent<SpriteRenderer>();
            }

            if (!_boxCollider)
            {
                _boxCollider = GetComponent<BoxCollider2D>();
            }
            
            SetupHitBoxIfNeeded();
        }

        protected override void OnStart()
        {
            base.OnStart();
        
            RewindBlockIgnore(OnSpawnIgnoresBlockFor);
        }

        private void FixedUpdate()
        {
            if (!_moveLinearly)
            {
                return;
            }

            // Inside FixedUpdate Unity's Time.deltaTime equals the fixed timestep, so a speed of
            // 10 with a 0.02 s step moves 0.2 units per step. The spin of AngularVelocity degrees
            // is applied per step and is not scaled by time.
            transform.position = Vector2.MoveTowards(transform.position, _linearTarget, _linearSpeed * UnityEngine.Time.deltaTime);
            transform.Rotate(0f, 0f, AngularVelocity);
        }

        /// <summary>
        /// The callback is added with +=, so every launch adds another listener, and
        /// AffectAndNeutralize invokes all of them. A positive angularVelocity takes ToPlayer's
        /// sign, so 5 stays 5 in front of the player and becomes -5 otherwise. Zero or a negative
        /// value keeps the serialized AngularVelocity.
        /// </summary>
        public virtual void LaunchLinearly(Vector2 from, Vector2 to, float speed, float angularVelocity = 0,
            Action<Vector3, Collider2D> onReached = null)
        {
            transform.position = from;
            _linearTarget = to;
            _linearSpeed = speed;
            onReachedAction += onReached;
            _moveLinearly = true;

            if (angularVelocity > 0)
            {
                AngularVelocity = ToPlayer() * angularVelocity;
            }
        }

        /// <summary>
        /// _moveLinearly stays false, so the rigidbody moves the projectile: gravity is switched on
        /// and force and torque are applied once.
        /// </summary>
        public virtual void ArcThrow(Vector2 force, Action<Vector3, Collider2D> onReached = null, float torque = 50f)
        {
            onReachedAction += onReached;
            _rigidbody.gravityScale = 1f;
            _rigidbody.AddForce(force);
            _rigidbody.AddTorque(torque);
        }

        /// <summary>
        /// Returns this for chaining. ProducerIsHit and the block producer lookup read this
        /// collider.
        /// </summary>
        public Projectile SetProducerCollider(Collider2D producerCollider)
        {
            _producerCollider = producerCollider;

            return this;
        }

        public virtual void OnTriggerEnter2D(Collider2D other)
        {
            // After a Destroy, Stick or FallNeutralized outcome the state is no longer Active, so
            // every later contact is ignored.
            if (!StateIs(State.Active))
            {
                return;
            }

            if (other.IsOfLayer("Player"))
            {
                Hit(other, OnReach);
            }
            
            // An enemy counts unless ConsidersProducer is on and it is the collider that fired the
            // projectile.
            if (other.IsOfLayer("Enemy") && !ProducerIsHit(other))
            {
                Hit(other, OnReach);
            }

            if (HitFloor(other))
            {
                Hit(other, OnReach);
            }

            // Repel is tested before block, so while the hero is repelling and a repel outcome is
            // set, the plain block path never runs.
            if (RepelledWithShield(other))
            {
                ProcessRepel(other);

                return;
            }

            if (HitShield(other))
            {
                // A block that bounces, with a repel outcome set, charges stamina and then takes
                // the repel path, which also costs RepelCost.
                if (OnBlocked == Reached.Bounce && OnRepelledWithShieldAction != Reached.None)
                {
                    ProcessStaminaOnBlock();
                    
                    ProcessRepel(other);

                    return;
                }

                ProcessBlocked(other);
            }
        }

        /// <summary>
        /// Runs the OnBlocked outcome, shakes the camera and plays the shield's block reaction,
        /// then charges stamina. The charge is skipped when StaminaDamageOnBlock is not positive or
        /// a charge already happened.
        /// </summary>
        private void ProcessBlocked(Collider2D other)
        {
            Hit(other, OnBlocked);
            AsLightCameraShake();
            CursorShield.PlayBlocked();

            ProcessStaminaOnBlock();
        }

        private void ProcessStaminaOnBlock()
        {
            // Prefers the monster that owns the firing collider, then this projectile's own minion
            // monster. If neither is found it returns null, and the caller substitutes
            // EnvironmentProducer.Instance.
            IAffectable BlockImpactProducer()
            {
                if (_producerCollider != null)
                {
                    return _producerCollider.GetComponentInParent<MinionController>()?.Monster;
                }

                return _controller != null ? _controller.Monster : null;
            }

            if (StaminaDamageOnBlock > 0 && _staminaAffected == false)
            {
                CreateItemEntity.Empty().AddDurabilitySpender(ItemDurabilitySpender.Blocking);
                
                CreateEffectEntity.AsEffect(BlockedImpactImprint(), BlockImpactProducer() ?? EnvironmentProducer.Instance, Player, 
                    true);
                
                _staminaAffected = true;
            }
        }

        private void ProcessRepel(Collider2D other)
        {
            // The shield's horizontal movement is passed along so a BounceToPlayer outcome follows
            // it. RepelCost is taken straight from the player's stamina, and shield contacts in
            // the next 0.2 s neither block nor repel the projectile.
            Hit(other, OnRepelledWithShieldAction, ShieldMoveDirection(other));
            Player.ReduceStamina(_heroStaminaConfig.RepelCost);

            RewindBlockIgnore(.2f);
            AsLightCameraShake();
        }

        private bool ProducerIsHit(Collider2D other)
        {
            if (!ConsidersProducer || _producerCollider == null)
            {
                return false;
            }

            return other == _producerCollider;
        }

        private bool RepelledWithShield(Collider2D other)
        {
            // All four must hold: the ignore window is over, the collider is on PlayerShield, the
            // repel outcome is not None, and the hero is currently repelling.
            return _ignoreBlock == false && other.IsOfLayer("PlayerShield") && OnRepelledWithShieldAction != Reached.None && Assets.CodeBase.Common.Game.Hero.HeroDefense.IsRepelling;
        }

        private bool HitShield(Collider2D other)
        {
            return _ignoreBlock == false && other.IsOfLayer("PlayerShield") && OnBlocked != Reached.None;
        }

        private bool HitFloor(Collider2D other)
        {
            return IngoresFloor == false && other.IsOfLayer("FloorHit");
        }

        /// <summary>
        /// Bounce multiplies this by ToPlayer again, and ToPlayer squared is 1, so the push follows
        /// the shield's own direction. A shield moving left with ToPlayer -1 gives 1 here, and
        /// forceX becomes 1 × -1 × 360 = -360. A still shield gives 0, which leaves only the upward
        /// force.
        /// </summary>
        private int ShieldMoveDirection(Collider2D shieldCollider)
        {
            return (int)(Math.Sign(CursorShield.MoveDirection.x) * ToPlayer());
        }

        /// <summary>
        /// Each call sets the flag now and clears it after the delay. The this == false test is
        /// Unity's check for a destroyed object, so a projectile destroyed in the meantime is left
        /// alone.
        /// </summary>
        private void RewindBlockIgnore(float seconds)
        {
            _ignoreBlock = true;

            Delay.For(seconds, () =>
            {
                if (this == false)
                {
                    return;
                }

                _ignoreBlock = false;
            });
        }

        /// <summary>
        /// Every outcome starts from rest, because StopMoving zeroes velocity and gravity and
        /// Bounce restores gravity. A Reached value with no case here leaves the projectile stopped
        /// in place.
        /// </summary>
        private void Hit(Collider2D other, Reached reached, int shieldMoveDirection = 0)
        {
            StopMoving();

            switch (reached)
            {
                case Reached.Destroy:
                    AffectAndNeutralize(other);
                    DestroyWithFx();
                    break;

                case Reached.Fall:
                    // Fall does not neutralize, so the projectile stays Active and still reacts to
                    // contacts while it drops. The float ranges here include both ends.
                    Bounce(ToPlayer() * UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(60f, 90f),
                        UnityEngine.Random.Range(0f, 90f));
                    break;
                
                case Reached.FallNeutralized:
                    Neutralize();
                    Bounce(ToPlayer() * UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(60f, 90f),
                        UnityEngine.Random.Range(0f, 90f));
                    
                    _sounds.PlayProjectileRepel();
                    break;
                
                case Reached.Stick:
                    AffectAndNeutralize(other);
                    Stick(other);
                    break;

                case Reached.Bounce:
                {
                    _fxService.PlayProjectileHitFx(transform.position, true);
                    _sounds.PlayProjectileRepel();

                    // The integer Random.Range excludes its upper bound: torque is 500–999 and
                    // forceX 170–199, both signed by ToPlayer, and forceY is 180–199. The
                    // projectile stays Active.
                    Bounce(ToPlayer() * UnityEngine.Random.Range(500, 1000), ToPlayer() * UnityEngine.Random.Range(170, 200),
                        UnityEngine.Random.Range(180, 200));

                    break;
                }
                case Reached.BounceToPlayer:
                {
                    _fxService.PlayProjectileHitFx(transform.position, true);
                    _sounds.PlayProjectileRepel();

                    // When called from Hit with the default direction 0, torque and forceX are
                    // zero and only the upward 360 force remains.
                    Bounce(shieldMoveDirection * ToPlayer() * BounceBackTorque, shieldMoveDirection * ToPlayer() * 360, 360, 
                        gravityScale: 2);

                    break;
                }
            }
        }

        /// <summary>
        /// Uses the bounce outcomes without StopMoving and without sounds. With the default
        /// direction 1, BounceToPlayer pushes with forceX = ToPlayer × 360. Any other Reached value
        /// does nothing.
        /// </summary>
        public void RepelWithShield(Collider2D other, Reached reached, int shieldMoveDirection = 1)
        {
            switch (reached)
            {
                case Reached.Bounce:
                {
                    _fxService.PlayProjectileHitFx(transform.position, true);

                    Bounce(ToPlayer() * UnityEngine.Random.Range(500, 1000), ToPlayer() * UnityEngine.Random.Range(170, 200),
                        UnityEngine.Random.Range(180, 200));

                    break;
                }
                case Reached.BounceToPlayer:
                {
                    _fxService.PlayProjectileHitFx(transform.position, true);

                    Bounce(shieldMoveDirection * ToPlayer() * UnityEngine.Random.Range(90f, 90f), shieldMoveDirection * ToPlayer() * 360, 360, 
                        gravityScale: 2);

                    break;
                }
            }
        }

        /// <summary>
        /// Runs when the linked minion is killed, picked by OnRepelled. Only DestroyAndAffect fires
        /// the reach callbacks, here with a null collider. Destroy removes the projectile without
        /// them, and the Neutralized cases stop them from ever running later.
        /// </summary>
        private void Eliminated(Repelled repelled)
        {
            switch (repelled)
            {
                case Repelled.Destroy:
                {
                    AsLightCameraShake();
                    DestroyWithFx();

                    break;
                }
                case Repelled.DestroyAndAffect:
                {
                    AsLightCameraShake();
                    AffectAndNeutralize();
                    DestroyWithFx();

                    break;
                }
                case Repelled.FallNeutralized:
                {
                    AsLightCameraShake();
                    Neutralize();
                    Bounce(ToPlayer() * UnityEngine.Random.Range(-90f, 90f), ToPlayer() * UnityEngine.Random.Range(60f, 90f),
                        UnityEngine.Random.Range(0f, 90f));

                    _sounds.PlayProjectileRepel();
                    break;
                }
                case Repelled.BounceNeutralized:
                {
                    AsLightCameraShake();
                    _fxService.PlayProjectileHitFx(transform.position, true);
                    _sounds.PlayProjectileRepel();

                    Neutralize();
                    Bounce(ToPlayer() * UnityEngine.Random.Range(700, 1200), ToPlayer() * UnityEngine.Random.Range(170, 200),
                        UnityEngine.Random.Range(180, 200));

                    break;
                }
                case Repelled.BounceActive:
                {
                    AsLightCameraShake();
                    _fxService.PlayProjectileHitFx(transform.position, true);
                    _sounds.PlayProjectileRepel();

                    // BounceActive does not neutralize. The projectile moves to the
                    // PlayerProjectile layer and is flung with torque 700–1199 and forceX 420–449,
                    // both signed by ToPlayer, and forceY 80–149.
                    gameObject.SetLayer("PlayerProjectile", false);
                    Bounce(ToPlayer() * UnityEngine.Random.Range(700, 1200), ToPlayer() * UnityEngine.Random.Range(420, 450),
                        UnityEngine.Random.Range(80, 150));

                    break;
                }
            }
        }

        protected bool StateIs(State state)
        {
            return _currentState == state;
        }

        private void SetupHitBoxIfNeeded()
        {
            // With NoHitbox or IgnoreHits, _controller stays null, so Neutralize, DisableHitbox
            // and the block producer lookup skip their minion steps.
            if (OnRepelled == Repelled.NoHitbox || OnRepelled == Repelled.IgnoreHits)
            {
                return;
            }

            var hitBox = GetComponent<HittableObject>();
            hitBox.Init();
            hitBox.DestroyOnMonsterSubKilled = false;

            _controller = hitBox.Parent;
            _controller.MonsterKilled += (e) => { Eliminated(OnRepelled); };
            _controller.MinionEntity.isProjectile = true;
        }

        public void AffectAndNeutralize(Collider2D collider2D = null)
        {
            // Together with Neutralize, this check makes the call one-shot, so reach callbacks run
            // at most once per projectile.
            if (!StateIs(State.Active))
            {
                return;
            }

            onReachedAction?.Invoke(transform.position, collider2D);
            Neutralize();
        }

        private void Neutralize()
        {
            _currentState = State.Neutralized;

            if (_controller != null && _controller.MinionEntity.IsSafeEnabled())
            {
                _controller.MinionEntity.isNeutralized = true;
            }
        }

        private void Stick(Collider2D other)
        {
            // Physics is frozen and both this collider and the minion hitbox are switched off, so
            // the stuck projectile stops triggering and taking hits. It is then parented to the
            // target and given the stick sprite on the target's fx layer.
            _rigidbody.gravityScale = 0;
            _rigidbody.rotation = 0;
            _rigidbody.isKinematic = true;
            _boxCollider.enabled = false;

            DisableHitbox();

            Transform parent = NailedFxParent(other);
            IAppearance appearance = other.GetComponentInParent<IAffectableContainer>()?.Affectable?.Appearance;
            
            StickToParentTransform(parent);
            ChangeToStickSprite(other.gameObject, parent, appearance);
        }

        private void ScaleForTarget(Collider2D other, IAppearance appearance)
        {
            if (appearance == null)
            {
                return;
            }

            transform.Scale(Calculate.FxScaleCoeffBySpriteHeight(appearance.UnscaledSize.y));
        }

        private void ChangeToStickSprite(GameObject target, Transform parent, IAppearance appearance)
        {
            if (StickSprite != null)
            {
                _spriteRenderer.sprite = StickSprite;
            }

            // Mirrors the projectile under a mirrored parent: localScale.x of 1 under a parent
            // whose lossyScale.x is -2 becomes -1.
            transform.ScaleX(transform.localScale.x * Mathf.Sign(parent.lossyScale.x));

            if (appearance != null)
            {
                View.Fx.FxLayers.SetFxLayerTo(appearance, _spriteRenderer);
            }
        }

        private void StickToParentTransform(Transform parent)
        {
            // The second argument keeps the world position only in AtWorldPosition mode;
            // AtLocalZero snaps to the parent origin below.
            transform.SetParent(parent, Sticks == Projectiles.Views.Sticks.AtWorldPosition);

            if (Sticks == Projectiles.Views.Sticks.AtLocalZero)
            {
                transform.localPosition = Vector3.zero;
            }

            transform.localRotation = Quaternion.identity;
        }

        private static Transform NailedFxParent(Collider2D other)
        {
            // Falls back to the hit collider's own transform when no IHitDetector is found above
            // it or it returns null.
            return other.GetComponentInParent<IHitDetector>()?.NailedFxParent() ?? other.transform;
        }

        /// <summary>
        /// OnDestroyed listeners and the optional SpawnOnReachPrefab, created through
        /// Injected.Instantiate at the current position, run first. Without DestroyFx the object is
        /// destroyed at once. Otherwise it is stopped and hidden, and the fx completion callback
        /// enables SelfDestruct.
        /// </summary>
        public virtual void DestroyWithFx()
        {
            OnDestroyed?.Invoke();

            if (SpawnOnReachPrefab)
            {
                Injected.Instantiate(SpawnOnReachPrefab, transform.position, Quaternion.identity);
            }

            if (DestroyFx == null)
            {
                Destroy(gameObject);

                return;
            }

            Stop();
            PlayDestroyFx();
        }

        protected virtual void PlayDestroyFx()
        {
            DestroyFx.transform.rotation = Quaternion.identity;

            DestroyFx.PlayWithChildren(transform.position, true,
                () => { GetComponent<SelfDestruct>().enabled = true; });
        }

        /// <summary>
        /// Hides the projectile while the fx plays. Unity destroys the rigidbody at the end of the
        /// frame, and after that _rigidbody compares equal to null, so StopMoving, StopRotation and
        /// Bounce skip their physics calls.
        /// </summary>
        protected void Stop()
        {
            StopMoving();
            StopRotation();

            _boxCollider.enabled = false;

            GetComponent<SpriteFX>()?.StopLoopingWithChildren();

            if (_spriteRenderer)
            {
                _spriteRenderer.sprite = null;
            }

            Destroy(_rigidbody);
        }

        private void DisableHitbox()
        {
            if (_controller == null)
            {
                return;
            }

            if (_controller.HitDetector.HitBoxCollider != null)
            {
                _controller.HitDetector.HitBoxCollider.enabled = false;
            }

            _controller.enabled = false;
        }

        private void StopRotation()
        {
            AngularVelocity = 0;

            if (_rigidbody == null)
            {
                return;
            }

            _rigidbody.angularVelocity = 0f;
            _rigidbody.rotation = 0f;
        }

        protected virtual void Bounce(float torque, float forceX, float forceY, float angularVelocity = 50,
            float gravityScale = 1)
        {
            StopMoving();

            if (_rigidbody == null)
            {
                return;
            }

            _rigidbody.gravityScale = gravityScale;
            _rigidbody.AddForce(new Vector2(forceX, forceY));
            _rigidbody.AddTorque(torque);
            _rigidbody.angularVelocity = angularVelocity;
        }

        protected void StopMoving()
        {
            _moveLinearly = false;

            if (_rigidbody == null)
            {
                return;
            }

            _rigidbody.velocity = Vector2.zero;
            _rigidbody.angularVelocity = 0f;
            _rigidbody.gravityScale = 0f;
        }

        private float ToPlayer() => transform.InFrontOfPlayer() ? 1 : -1;

        private float ToTarget(GameObject target) => -1f * Mathf.Sign(target.transform.position.x - transform.position.x);

        /// <summary>
        /// Acts only on the initiator entity, where it spawns a StaminaChange effect valued at
        /// -(|StaminaDamageOnBlock| × BlockedAttackStaminaMultiplier) -
        /// BaseBlockedAttackStaminaCost. For example, damage 10, multiplier 1.5 and base cost 5
        /// give -15 - 5 = -20. Affect returns its own effect id marked as processed.
        /// </summary>
        private EffectImprint BlockedImpactImprint()
        {
            return new(EffectKind.StaminaChange)
            {
                Targeting = global::Mechanics.EffectTargeting.SetsExternally,
                PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
                Affect = (self, _, _, _) =>
                {
                    CreateEffectEntity.AsInitiatorEffect(Effects.Simple.StaminaChange(), self.Producer,
                            self.Target)
                        .ReplaceEffectValue(-1f * Mathf.Abs(StaminaDamageOnBlock) *
                                            _heroStaminaConfig.BlockedAttackStaminaMultiplier -
                                            _heroStaminaConfig.BaseBlockedAttackStaminaCost);

                    
                    return self.EffectId.AsProcessed().AsList();
                }
            };
        }
    }
}
