/*
 * While the player's trigger collider stays in this zone and the monster is alive, asks the
 * conductor to play a hit at most once per AttackDelay seconds.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.WallTentacle
{
    public class TentacleAttackOnPlayerEnter : EnemyDependant
    {
        public TentacleConductor Conductor;
        public float AttackDelay = 2;
        private float _lastAttack;
        private bool _active;

        private void OnTriggerStay2D(Collider2D collision) 
        {
            if (!PlayerEntered(collision) || Monster.IsDead) 
                return;
            PlayHit();
        }

        private void PlayHit()
        {
            // With AttackDelay 2 and the last hit at time 10, calls before time 12 return early.
            if (_lastAttack + AttackDelay > Time.time)
                return;
            
            _lastAttack = Time.time;
            Conductor.Hit();
        }

        private static bool PlayerEntered(Collider2D collision)
        {
            return collision.IsOfLayer("PlayerTrigger");
        }
    }
}
