/*
 * Provides the game's visual effects: pooled hit, impact, parry and projectile effects, riposte
 * trails, particles that follow the cursor, and the blackout screen transition. OnAwake builds one
 * object pool per prefab field. Each Play method takes an effect from a pool, plays it at a
 * position, and returns it to that same pool in the completion callback. Cursor particles are
 * instead instantiated under the cursor and tracked by Guid until DisposeParticleFx destroys them.
 * The injected cursor, gear, hero and blackout serve the riposte, hero impact and blackout
 * methods.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.UI;
using CodeBase.View.Components.VisualFx;
using CodeBase.View.Controllers.Hero;
using Common;
using Common.Random;
using RSG;
using Zenject;
using Component = UnityEngine.Component;
using Math = System.Math;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.View.Fx
{
    public class GameFx : ControllerBase, IFxService
    {
        /// <summary>
        /// Callers of GetHitFx get no completion callback and must give the effect back with
        /// PutHitFx.
        /// </summary>
        public ObjectPool<SpriteFX> HitFxPool;
        public UnityEngine.GameObject HitFxPref;
        public ParticleFx ParryFxPref;
        public ParticleFx ProjectileHitFxPref;
        public ParticleFx ImpactPiecesSprayPrefab;
        public ParticleFx SparksFx;
        public SpriteGhostingTrail SwordRiposteFx;
        public SpriteGhostingTrail BluntRiposteFx;
        public ParticleFx[] HitImpactFxPrefabs;

        public ParticleFx HeroGroinImpactPrefab;
        public ParticleFx HeroHeadImpactPrefab;
        public ParticleFx HeroLegImpactPrefab;
        private Cursor _cursor;
        private GearController _gear;
        private LadderBlackout _blackout;

        private ObjectPool<ParticleFx> _impactSprayPool;
        private ObjectPool<ParticleFx> _parryFxPool;
        private ObjectPool<ParticleFx> _projectileHitFxPool;

        private ObjectPool<ParticleFx> _heroGroinImpactPool;
        private ObjectPool<ParticleFx> _heroHeadImpactPool;
        private ObjectPool<ParticleFx> _heroLegImpactPool;
        /// <summary>
        /// Chooses among the groin, head and leg pools. It is built in InitHeroImpactPools at the
        /// end of OnAwake.
        /// </summary>
        private RandomPicker<ObjectPool<ParticleFx>> _heroImpactPoolPicker;

        /// <summary>
        /// Keys come from CreateCursorParticleFx, and entries leave only through DisposeParticleFx.
        /// </summary>
        private readonly Dictionary<Guid, UnityEngine.ParticleSystem> _particleFxRegistry = new();
        private readonly List<ObjectPool<ParticleFx>> _hitImpactPools = new();

        private HeroController _hero;

        [Inject]
        private void Construct(LadderBlackout blackout, GearController gear, Cursor cursor, HeroController hero)
        {
            _hero = hero;
            _blackout = blackout;
            _gear = gear;
            _cursor = cursor;
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Each pool gets a factory that instantiates its prefab under this transform.
            HitFxPool = new ObjectPool<SpriteFX>(() => PoolFactory.InitFromPrefab<SpriteFX>(HitFxPref, transform), 1, transform);

            foreach (var prefab in HitImpactFxPrefabs)
            {
                // Each loop pass has its own prefab variable, so each factory builds its own
                // prefab. The pools line up with HitImpactFxPrefabs by index.
                var pool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(prefab, transform), 2, transform);
                _hitImpactPools.Add(pool);
            }

            _impactSprayPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(ImpactPiecesSprayPrefab, transform), 2, transform);
            _parryFxPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(ParryFxPref, transform), 1, transform);
            _projectileHitFxPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(ProjectileHitFxPref, transform), 1, transform);

            InitHeroImpactPools();
        }

        public SpriteFX GetHitFx()
        {
            return HitFxPool.Get();
        }

        public void PutHitFx(SpriteFX fx)
        {
            HitFxPool.Put(fx);
        }

        public void PlayImpactFx(UnityEngine.Vector3 at, bool isWorldPos = true)
        {
            // The integer Random.Range excludes its upper bound, so with 3 pools the index is 0, 1
            // or 2. HitImpactFxPrefabs must hold at least one prefab, or index 0 is out of range.
            int index = Random.Range(0, _hitImpactPools.Count);
            var impactFx = _hitImpactPools[index].Get();
            // The callback captures index, so the effect goes back to the pool it came from.
            impactFx.Play(at, isWorldPos, () => _hitImpactPools[index].Put(impactFx));
        }

        public void PlayImpactSprayFx(UnityEngine.Vector3 at, bool isWorldPos = true)
        {
            var impactFx = _impactSprayPool.Get();
            impactFx.Play(at, isWorldPos, () => _impactSprayPool.Put(impactFx));
        }

        public void PlayParryFx(UnityEngine.Vector3 at, bool isWorldPos = true, float scale = 1f)
        {
            var parryFx = _parryFxPool.Get();
            // Scale is set on every play, because a reused instance would otherwise keep the scale
            // from its last use.
            parryFx.Scale(new UnityEngine.Vector3(scale, scale, scale));
            parryFx.Play(at, isWorldPos, () => _parryFxPool.Put(parryFx));
        }

        public void PlayProjectileHitFx(UnityEngine.Vector3 at, bool isWorldPos = true)
        {
            var fx = _projectileHitFxPool.Get();
            fx.Play(at, isWorldPos, () => _projectileHitFxPool.Put(fx));
        }

        public Guid CreateCursorParticleFx(string prefPath)
        {
            var result = Guid.NewGuid();
            // The effect is parented to the cursor's sub-object so it moves with the cursor. The
            // caller keeps the returned Guid to dispose of it later.
            var pfx = UnityEngine.Object.Instantiate(ResourceManager.Get<UnityEngine.ParticleSystem>(prefPath), 
                _cursor.CursorSub.transform.position,
                UnityEngine.Quaternion.identity, 
                _cursor.CursorSub.transform);
            
            _particleFxRegistry[result] = pfx;
            pfx.Play();
            
            return result;
        }

        public void DisposeParticleFx(Guid fxGuid)
        {
            // Empty and unknown Guids are ignored, so disposing of the same effect twice does
            // nothing.
            if (fxGuid == Guid.Empty)
            {
                return;
            }

            if (!_particleFxRegistry.TryGetValue(fxGuid, out var fx))
            {
                return;
            }

            _particleFxRegistry.Remove(fxGuid);

            // Unity's object truth test is false once the object has been destroyed elsewhere, for
            // example together with the cursor, so Destroy is skipped then.
            if (fx)
            {
                UnityEngine.Object.Destroy(fx.gameObject);
            }
        }

        public void PlayActiveWeaponRiposteFx(UnityEngine.Vector2 position)
        {
            // The cursor stays hidden while the trail plays and is shown again in the trail's
            // completion callback.
            _cursor.Hide();
            var weapon = _gear.Weapon;
            // With no weapon equipped, the sword trail is used.
            var weaponType = weapon?.WeaponType ?? WeaponType.Sword;
            var trail = GetRiposteFx(weaponType);
            trail.Play(position, true, ()=> _cursor.Show());
        }


        public void PlaySparks(UnityEngine.Transform parent)
        {
            // Sparks are not pooled; every call instantiates a new copy under parent.
            var sparksFxGo = Injected.Instantiate(SparksFx, parent);
            sparksFxGo.transform.SetUnityZAndScale();
        }

        public void PlayHeroImpact()
        {
            var impactPool = _heroImpactPoolPicker.Next();
            var impactFx = impactPool.Get();
            // The effect is mirrored to the hero's facing by multiplying the absolute x scale by
            // TurnDirection. For example, a scale x of -2 with TurnDirection 1 becomes 2.
            impactFx.transform.ScaleX(Math.Abs(impactFx.transform.localScale.x) * _hero.TurnDirection);
            impactFx.Play(_hero.WorldPositionXY, true, () => impactPool.Put(impactFx));
        }

        private SpriteGhostingTrail GetRiposteFx(WeaponType weaponType)
        {
            // Sword and Axe share the sword trail; Mace and every other type use the blunt trail.
            return weaponType switch
            {
                WeaponType.Sword => SwordRiposteFx,
                WeaponType.Axe => SwordRiposteFx,
                WeaponType.Mace => BluntRiposteFx,
                _ => BluntRiposteFx
            };
        }

        /// <summary>
        /// The steps run in order: show the overlay, fade to black, call onBlacked, wait
        /// blackedSeconds, dissolve, call onFinished, then hide the overlay.
        /// </summary>
        public void ShowBlackout(Action onBlacked, Action onFinished, float blackedSeconds = 0.3f)
        {
            _blackout.gameObject.SetActive(true);

            _blackout.BlackOut(() =>
            {
                onBlacked?.Invoke();
                Delay.WithCoroutineFor(blackedSeconds, () =>
                {
                    _blackout.Dissolve(() =>
                    {
                        onFinished?.Invoke();
                        // The overlay may have been destroyed by the time the dissolve ends, so it
                        // is checked with Unity's null test first.
                        if (_blackout != null)
                        {
                            _blackout.gameObject.SetActive(false);
                        }
                    });
                });
            });
        }

        /// <summary>
        /// Only fades in. The promise resolves once the screen is black, and the overlay stays
        /// active because nothing here dissolves it.
        /// </summary>
        public IPromise ShowOneWayBlackout()
        {
            var onBlackedPromise = new Promise();

            _blackout.gameObject.SetActive(true);

            _blackout.BlackOut(() =>
            {
                onBlackedPromise.Resolve();
            });
            
            return onBlackedPromise;
        }

        public override void CleanUp()
        {
            base.CleanUp();

            // Clears the hit sprite pool, the spray pool and every hit impact pool.
            HitFxPool.Cleanup();
            _impactSprayPool.Cleanup();
            foreach (var pool in _hitImpactPools)
            {
                pool.Cleanup();
            }
        }
        
        
        private void InitHeroImpactPools()
        {
            _heroGroinImpactPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(HeroGroinImpactPrefab, transform), 2, transform);
            _heroHeadImpactPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(HeroHeadImpactPrefab, transform), 2, transform);
            _heroLegImpactPool = new ObjectPool<ParticleFx>(() => PoolFactory.InitFromPrefab<ParticleFx>(HeroLegImpactPrefab, transform), 2, transform);

            _heroImpactPoolPicker = new RandomPicker<ObjectPool<ParticleFx>>(new []
            {
                _heroGroinImpactPool,
                _heroHeadImpactPool,
                _heroLegImpactPool
            });
        }
    }
}
