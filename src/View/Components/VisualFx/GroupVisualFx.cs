/*
 * Acts as a composite visual effect that plays, stops looping or terminates the VisualFx
 * components beneath it. The child list is gathered once in OnAwake, and each operation goes out
 * to the children in array order. Only the last child is given the afterPlayed callback; the
 * others get null. The group never plays on awake, and both PlayWithChildren overloads route to
 * Play.
 */
using System;
using System.Linq;

namespace View.Components.VisualFx
{
    public class GroupVisualFx : VisualFx
    {
        public override bool IsPlayedOnAwake { get { return false;} }
        private VisualFx[] _children;

        protected override void OnAwake()
        {
            base.OnAwake();
            // GetComponentsInChildren includes this component itself. It is filtered out so that
            // Play does not call back into the group.
            _children = GetComponentsInChildren<VisualFx>().Where(x => x != this).ToArray();
        }

        public override void PlayWithChildren(Action afterPlayed = null)
        {
            Play(afterPlayed);
        }

        public override void PlayWithChildren(UnityEngine.Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            Play(at, isWorldPos, afterPlayed);
        }

        public override void Play(UnityEngine.Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            // With no children nothing plays, and afterPlayed is never invoked.
            if (_children.Length == 0) return;
            for (int i = 0; i < _children.Length-1; i++)
            {
                _children[i].Play(position, isWorldPos, null);
            }
            _children.Last().Play(position, isWorldPos, afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            if (_children.Length == 0) return;
            // The loop stops one short of the end so the last child can be called separately with
            // the callback.
            for (int i = 0; i < _children.Length-1; i++)
            {
                _children[i].Play(null);
            }
            _children.Last().Play(afterPlayed);
        }

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            if (_children.Length == 0) return;
            for (int i = 0; i < _children.Length-1; i++)
            {
                _children[i].StopLoopingWithChildren(null);
            }
            _children.Last().StopLoopingWithChildren(afterPlayed);
        }

        /// <summary>
        /// Terminates every child, including the last one.
        /// </summary>
        public override void Terminate(bool leaveSprite = false, bool resetToInitialSprite = false)
        {
            if (_children.Length == 0) return;
            for (int i = 0; i < _children.Length; i++)
            {
                _children[i].Terminate(leaveSprite, resetToInitialSprite);
            }
        }
    }
}
