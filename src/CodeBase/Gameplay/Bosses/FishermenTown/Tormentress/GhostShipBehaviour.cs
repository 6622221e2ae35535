/*
 * Runs one summoned ship: it fires its cannon on a fixed cooldown, loses one hit point per
 * ProcessHit call, and sinks once hit points reach zero. Awake registers a boss-dependant entity
 * flagged as a ghost ship. OnEnable refills hit points and re-bases the attack timer so the first
 * shot waits StartDelay. Update drives both the shooting and the animator's hp value each frame,
 * and SinkAndDestroy announces the sinking through a second entity before removing the first.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Projectiles.Views.Cannon;
using Gameplay.Bosses.Midgets;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
    public class GhostShipBehaviour : MonoBehaviour
    {
        public ShipCannon Cannon;
        public int Hp = 5;
        public float AttackCooldown = 5;
        public float StartDelay = 5;
        public Animator Animator;
        

        /// <summary>
        /// Parameter hashes are computed once per instance, so the per-frame animator calls avoid
        /// string lookups.
        /// </summary>
        private readonly int _hitHash = Animator.StringToHash("hit");
        private readonly int _hpHash = Animator.StringToHash("hp");
        private readonly int _destroyedHash = Animator.StringToHash("destroyed");

        private int _currentHp;
        private bool _isDestroyed;
        private float _lastTimeAttack;
        private BossEntity _entity;

        private void Awake()
        {
            _entity = CreateBossEntity
                        .AsBossDependant()
                        .With(x => x.isGhostShip = true);
        }

        private void OnEnable()
        {
            _currentHp = Hp;
            WindupStartDelay();
        }

        private void Update()
        {
            if (_isDestroyed)
                return;
            
            // The check uses <=, so hits past zero still sink the ship, and the _isDestroyed flag
            // makes the sinking run only once.
            if (_currentHp <=0)
            {
                SinkAndDestroy();
                _isDestroyed = true;
            }
            
            ShootCannon();
            Animator.SetInteger(_hpHash, _currentHp);
        }

        private void ShootCannon()
        {
            if (Time.time - _lastTimeAttack < AttackCooldown)
                return;

            _lastTimeAttack = Time.time;
            Cannon.Shoot();
        }

        private void SinkAndDestroy()
        {
            CreateBossEntity
                .AsBossDependant()
                .With(x =>
                    x.isGhostShipDestroyed = true);
            
            Animator.SetTrigger(_destroyedHash);
            // The object stays for 5 seconds after the destroyed trigger, while the entity created
            // in Awake is destroyed at once.
            Destroy(gameObject, 5);

            _entity.Destroy();
        }

        public void ProcessHit()
        {
            _currentHp--;

            PlayHit();
        }

        public virtual void PlayHit()
        {
            Animator.SetTrigger(_hitHash);
        }

        public void WindupStartDelay()
        {
            // Back-dates the last attack so the cooldown check first passes StartDelay seconds
            // from now. Enabled at t=10 with StartDelay 5 and AttackCooldown 5, this gives
            // _lastTimeAttack=10, so the first shot fires at t=15 and then every 5 seconds.
            _lastTimeAttack = Time.time + StartDelay - AttackCooldown;
        }
    }
}
