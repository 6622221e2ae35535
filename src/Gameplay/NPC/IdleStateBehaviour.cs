/*
 * Animator state behaviour that, on entering its state, looks up the PlayRandomAnimation on the
 * animator's object once, caches it, and calls OnIdleEnter to restart its timer.
 */
using UnityEngine;

namespace Gameplay.NPC
{
    public class IdleStateBehaviour : StateMachineBehaviour
    {
        private PlayRandomAnimation _playRandomAnimation;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (!_playRandomAnimation)
            {
                _playRandomAnimation = animator.GetComponent<PlayRandomAnimation>();
            }
            
            _playRandomAnimation.OnIdleEnter();
        }
    }
}
