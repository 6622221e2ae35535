/*
 * Base contract for visual effects. Subclasses implement the plain Play and PlayWithChildren; the
 * positional overloads move the object and then call them. Terminate and StopLoopingWithChildren
 * do nothing unless overridden.
 */
using System;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace View.Components.VisualFx
{
    public abstract class VisualFx : ControllerBase
    {
        public abstract void PlayWithChildren(Action afterPlayed = null);
        public abstract void Play(Action afterPlayed = null);
        public virtual bool IsPlayedOnAwake { get; set; }

        public virtual void PlayWithChildren(Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(at, isWorldPos);
            PlayWithChildren(afterPlayed);
        }

        public virtual void Play(Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(position, isWorldPos);
            Play(afterPlayed);
        }

        public virtual void Terminate(bool leaveSprite = false, bool resetToInitialSprite = false)
        {
        }

        public virtual void StopLoopingWithChildren(Action afterPlayed = null)
        {
        }

        protected void Reposition(Vector2 to, bool isWorldPos)
        {
            if (isWorldPos)
            {
                // The Vector2 converts to a Vector3 with z set to 0, so both branches reset the z
                // position.
                transform.position = to;
                return;
            }
            transform.localPosition = to;
        }
    }
}
