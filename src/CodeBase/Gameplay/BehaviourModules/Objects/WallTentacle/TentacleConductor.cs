/*
 * Fires the hit, die and burn triggers on the assigned Animator. The trigger hashes are computed
 * once and shared by all instances.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.WallTentacle
{
    public class TentacleConductor : MonoBehaviour
    {
        private static readonly int HitTrigger = Animator.StringToHash("hit");
        private static readonly int DieTrigger = Animator.StringToHash("die");
        private static readonly int BurnTrigger = Animator.StringToHash("burn");

        public Animator Animator;

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, which fills
        /// Animator from the same object.
        /// </summary>
        private void Reset()
        {
            Animator = GetComponent<Animator>();
        }

        public void Hit()
        {
            Animator.SetTrigger(HitTrigger);
        }

        public void Die()
        {
            Animator.SetTrigger(DieTrigger);
        }

        public void Burn()
        {
            Animator.SetTrigger(BurnTrigger);
        }
    }
}
