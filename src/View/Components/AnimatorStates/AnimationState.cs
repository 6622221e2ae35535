/*
 * An Animator state behaviour that reports state entry and exit to an IAnimationConductor on the
 * animator's game object. The conductor is looked up lazily and cached once found. Entry passes
 * the state's fullPathHash to SetState, and exit passes it to ReportStateExit. For an
 * EnemyConductor whose monster is an ElementSpider, each entry also writes a colored debug log
 * line.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;
using View.Abstract;

namespace View.Components.AnimatorStates
{
    public class AnimationState : StateMachineBehaviour
    {
        private IAnimationConductor _conductor;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Runs before the log and SetState, so both see the conductor even on the first
            // entered state.
            FindConductor(animator);

            if (_conductor is EnemyConductor e)
                if (e.Parent?.Monster?.TypeId == MonsterTypeId.ElementSpider)
                {
                    // Logs the state resolved from the hash, with its length, speed and speed
                    // multiplier.
                    Debug.Log($"<color=magenta> State Enter {e.StateFor(stateInfo.fullPathHash)}{stateInfo.length: 0.00} S:{stateInfo.speed} MX:{stateInfo.speedMultiplier}</color>");
                }

            // When the game object has no conductor, the notification is simply skipped.
            _conductor?.SetState(stateInfo.fullPathHash);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            FindConductor(animator);

            _conductor?.ReportStateExit(stateInfo.fullPathHash);
        }

        /// <summary>
        /// Only a found conductor is cached; while none exists, GetComponent runs again on every
        /// entry and exit.
        /// </summary>
        private void FindConductor(Animator animator)
        {
            if (_conductor != null)
                return;

            _conductor = animator.gameObject.GetComponent<IAnimationConductor>();
        }
    }
}
