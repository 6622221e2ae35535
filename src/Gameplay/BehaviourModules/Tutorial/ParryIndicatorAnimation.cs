/*
 * Abstract controller for parry indicator animations. An animation can be started for a duration
 * with a callback that takes a ParryIndicatorAnimation, or cancelled.
 */
using System;
using Assets.CodeBase.View.Controllers;

namespace Gameplay.BehaviourModules.Tutorial
{
    public abstract class ParryIndicatorAnimation : ControllerBase
    {
        public abstract void StartAnimation(float duration,Action<ParryIndicatorAnimation> afterAnimation);
        
        public abstract void CancelAnimation();
    }
}
