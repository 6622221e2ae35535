/*
 * Base for animators that keep running animations as coroutines, a combined delegate and a
 * Guid-keyed table, which StopAnimations clears together.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View.Components.Animation.Doll;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public abstract class ControllableAnimator : MonoBehaviour
    {
        protected Dictionary<Guid, Action> animationDict = new Dictionary<Guid, Action>();
        protected Action animations; 
        
        /// <summary>
        /// All three are reset together, so none is left pointing at a stopped animation.
        /// </summary>
        public virtual void StopAnimations()
        {
            StopAllCoroutines();
            animations = null;
            animationDict.Clear();
        }
    }
}
