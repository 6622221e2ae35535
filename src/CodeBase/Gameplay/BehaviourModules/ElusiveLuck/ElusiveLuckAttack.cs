/*
 * Gives an enemy a counterattack that triggers on physical damage, limited by a cooldown. Start
 * subscribes to DamageTaken, takes the first cooldown value and stamps the start time. Update sets
 * a ready flag once that cooldown has elapsed. The damage handler plays an attack only while the
 * flag is set, then takes a new cooldown value and clears the flag.
 */
using Common;
using Assets.CodeBase.Infrastructure.TimeService;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CodeBase.Gameplay.BehaviourModules.ElusiveLuck
{
    public class ElusiveLuckAttack : EnemyDependant
    {
        private const int AttackCount = 2;

        private bool _isReady;
        private float _lastAttackTime;
        private float _activeCooldown;

        private ITime _time;
        public FloatValue Cooldown = null!;

        [Zenject.Inject]
        private void Construct(ITime time) => 
            _time = time;
        
        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += BacklashAttackIfReady;
            RollNextCooldown();
            _lastAttackTime = _time.Current;
        }
        
        public override void Update()
        {
            base.Update();
            
            if(_isReady)
                return;
            
            // _lastAttackTime is stamped when the attack becomes ready, not when it fires, so
            // waiting time counts toward the next cooldown. With a cooldown of 5, readiness comes
            // at t=5; if the hit comes at t=12, the next check passes at once because 12 - 5 = 7.
            if (_time.Current - _lastAttackTime >= _activeCooldown)
            {
                _isReady = true;
                _lastAttackTime = _time.Current;
            }
        }

        private void RollNextCooldown()
        {
            _activeCooldown = Cooldown.Value();
        }

        private void BacklashAttackIfReady(TakenDamage takenDamage)
        {
            if(!_isReady)
                return;
            if (takenDamage.Element != Element.Physical)
                return;
                
            // The integer Random.Range excludes its upper bound, so this picks attack 1 or 2.
            Conductor.PlayAttack(Random.Range(1, 1 + AttackCount));
            RollNextCooldown();
            _isReady = false;
        }

        public override void CleanUp()
        {
            Monster.DamageTaken -= BacklashAttackIfReady;
            base.CleanUp();
        }
    }
}
