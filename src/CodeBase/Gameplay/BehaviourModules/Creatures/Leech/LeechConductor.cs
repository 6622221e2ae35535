/*
 * Wraps the leech's Animator. Each method sets or resets one trigger or the walk bool, using
 * hashes computed once for the class so no string lookup happens per call.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Creatures.Leech
{
    [RequireComponent(typeof(Animator))]
    public class LeechConductor : MonoBehaviour
    {
        private static readonly int HitHash = Animator.StringToHash("hit");
        private static readonly int AttackHash = Animator.StringToHash("attack");
        private static readonly int WalkHash = Animator.StringToHash("walk");
        private static readonly int DeathHash = Animator.StringToHash("death");
        private static readonly int BurnHash = Animator.StringToHash("burn");
        private Animator _animator;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        public void Death() => 
            _animator.SetTrigger(DeathHash);

        public void Attack() =>
            _animator.SetTrigger(AttackHash);

        public void Burn() =>
            _animator.SetTrigger(BurnHash);
        
        public void Hit() =>
            _animator.SetTrigger(HitHash);

        /// <summary>
        /// Clears any pending hit and attack triggers and stops walking. LeechCreature calls this
        /// before Death so those triggers cannot fire afterwards. The death and burn triggers are
        /// left untouched.
        /// </summary>
        public void ResetAll()
        {
            _animator.ResetTrigger(HitHash);
            _animator.ResetTrigger(AttackHash);
            _animator.SetBool(WalkHash, false);
        }

        public void Walk(bool walk) =>
            _animator.SetBool(WalkHash, walk);
    }
}
