/*
 * Each time the animator enters the state this behaviour is attached to, it fires one trigger
 * picked at random from a list set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Plugins.Runtime.Animators
{
    public class AnimatorTriggerRandomBehaviour : StateMachineBehaviour
    {
        [SerializeField] private RuntimeAnimatorController animatorController;

        [SerializeField] private List<string> triggerNames = new List<string>();

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Count-1 can be picked, and an empty list gives no valid index.
            animator.SetTrigger(triggerNames[Random.Range(0, triggerNames.Count)]);
        }

        [ContextMenu("Collect States")]
        private void CollectStates()
        {
        }
    }
}
