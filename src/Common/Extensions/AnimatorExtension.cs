/*
 * Switches an Animator to another override controller and copies override controllers. Swap checks
 * whether the animator already runs an override controller built on the same base controller as
 * the incoming one. If so, it copies the incoming clip overrides into the existing controller.
 * Otherwise it assigns the incoming controller. Clone returns any non-override controller
 * unchanged, and otherwise builds a fresh override controller carrying the same clip overrides.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Extensions
{
    public static class AnimatorExtension
    {
        public static void Swap(this Animator animator, AnimatorOverrideController overrideController)
        {
            var runtimeController = animator.runtimeAnimatorController;

            // When both share a base, the animator keeps its current controller instance and only
            // its clip pairs change, so no reassignment happens.
            if (runtimeController is AnimatorOverrideController controller
                && controller.runtimeAnimatorController == overrideController.runtimeAnimatorController)
            {
                CopyAnimationClips(controller, overrideController);
            }
            else
            {
                animator.runtimeAnimatorController = overrideController;
            }
        }
        
        public static RuntimeAnimatorController Clone(this RuntimeAnimatorController runtimeController)
        {
            // A plain controller comes back as the same instance, not a copy.
            if (runtimeController is not AnimatorOverrideController overrideController)
            {
                return runtimeController;
            }

            var clone = new AnimatorOverrideController(runtimeController);
            var overrides = new List<KeyValuePair<AnimationClip, AnimationClip>>();

            overrideController.GetOverrides(overrides);
            clone.ApplyOverrides(overrides);

            return clone;
        }

        private static void CopyAnimationClips(AnimatorOverrideController runtimeController,
            AnimatorOverrideController overrideController)
        {
            // The list is presized to the override count, so filling it needs no regrowth.
            var animationClips = new List<KeyValuePair<AnimationClip, AnimationClip>>(overrideController.overridesCount);
            overrideController.GetOverrides(animationClips);
            runtimeController.ApplyOverrides(animationClips);
        }
    }
}
