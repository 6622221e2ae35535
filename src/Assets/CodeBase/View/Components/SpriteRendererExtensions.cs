/*
 * Defines two components that also run in edit mode. PinnedOnResize marks a subtree and remembers
 * the nearest SpriteRenderer at or above itself. ResizeWithChildren holds helpers for resizing a
 * sprite layout: one gathers the content children under every such marker, one picks the outermost
 * box colliders by position, and others sort renderers into tiled or resizable.
 */
using System.Linq;
using Assets.CodeBase.View.Components;
using UnityEngine;
using View.Core.Parallax;

using static Assets.CodeBase.Common.Extensions.EnumerableExtensions;

namespace Assets.CodeBase.View.Components
{
    [ExecuteInEditMode]
    public class PinnedOnResize : MonoBehaviour
    {
        public SpriteRenderer Parent;
        /// <summary>
        /// Because of ExecuteInEditMode this also runs in the editor, so Parent is filled in as
        /// soon as the component is enabled there.
        /// </summary>
        public void OnEnable()
        {
            if (Parent == null)
            {
                // The search starts at this object itself before walking up its parents.
                Parent = GetComponentInParent<SpriteRenderer>();
            }
        }
    }
    
    [ExecuteInEditMode]
    public class ResizeWithChildren : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer[] _affectedRenderers;
        [SerializeField] private SpriteRenderer _spriteRenderer;
        
        private System.Collections.Generic.List<Transform> _pinned;
        private Bounds _bounds;
        private BoxCollider2D _floor;
        private BoxCollider2D _floorHit;
        private float _oldWidth;
        private bool _resizing;
        private bool _stopped;


        private class Bounds
        {
            public BoxCollider[] All { get; }
            public BoxCollider Left { get; }
            public BoxCollider Right { get; }
            public BoxCollider Top { get; }
            public BoxCollider Bottom { get; }

            public Bounds(BoxCollider[] boundaries)
            {
                All = boundaries;
                // Left and Right are compared by world x, and Bottom and Top by world y.
                Left = boundaries.FindMin((b) => b.transform.position.x);
                Right = boundaries.FindMax((b) => b.transform.position.x);
                Bottom = boundaries.FindMin((b) => b.transform.position.y);
                Top = boundaries.FindMax((b) => b.transform.position.y);
            }
        }
        
        void SavePinnedPositions()
        {
            // Finds markers anywhere in this object's hierarchy, including itself, and flattens
            // their direct children into one list.
            var allPinnedOnResize = GetComponentsInChildren<PinnedOnResize>();
            _pinned = allPinnedOnResize
                .SelectMany(GetPinnedChildren)
                .ToList();
        }

        System.Collections.Generic.IEnumerable<Transform> GetPinnedChildren(PinnedOnResize pinnedOnResize)
        {
            for (int i = 0; i < pinnedOnResize.transform.childCount; i++)
            {
                var child = pinnedOnResize.transform.GetChild(i);
                // Bare grouping objects that hold only a Transform are skipped, and so are
                // children listed in _affectedRenderers.
                if (!child.HasOnlyTransform() && !IsAffectedRenderer(child))
                {
                    yield return child;
                }
            }
        }

        bool IsAffectedRenderer(Transform pinnedChild)
        {
            // Matches by Transform identity, so only a direct child that is itself an affected
            // renderer is excluded.
            return _affectedRenderers.Any(r => r.transform == pinnedChild);
        }
        
        void CleanUp()
        {
            // _pinned stays null until SavePinnedPositions has run.
            if (_pinned.IsNullOrEmpty())
                return;

            _pinned.Clear();
        }

        static bool Tiled(SpriteRenderer sr)
        {
            return sr.drawMode == SpriteDrawMode.Tiled;
        }

        static bool Resizable(SpriteRenderer sr)
        {
            // A renderer counts as resizable unless its object carries a ConstantSize component.
            return sr.GetComponent<ConstantSize>() == null;
        }
    }
}
