/*
 * Shadow that copies a skinned sprite's deformed vertices each frame, placed relative to the
 * skin's root bone, and keeps its own x on that bone.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.U2D;

namespace CodeBase.View.TechArt.PostProcessing.Shadows
{
    [ExecuteAlways]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class SpriteSkinSimpleShadow : SpriteSkinShadow
    {
        void Awake()
        {
            Initialize();
        }

        void UpdateVertexes()
        {
            // Each vertex goes from skin-local to world space, is offset from the root bone, and
            // is divided by the root's X and Y scale. For example, world (3, 2) with the root at
            // (1, 0) and scale 2 gives (1, 1).
            var vertices = SpriteSkin.GetDeformedVertexPositionData();
            var localToParent = SpriteSkin.transform.localToWorldMatrix;
            var rootPosition = SpriteSkin.rootBone.position;
            var rootScale = SpriteSkin.rootBone.lossyScale;

            Cache.Clear();
            var localBounds = new Bounds();
            var max = Vector3.one * float.MinValue;
            var min = Vector3.one * float.MaxValue;
            foreach (var localVertex in vertices)
            {
                var posInParent = localToParent.MultiplyPoint(localVertex) - rootPosition;
                posInParent.x /= rootScale.x;
                posInParent.y /= rootScale.y;
                Cache.Add(posInParent);
                min = Vector3.Min(min, posInParent);
                max = Vector3.Max(max, posInParent);
            }

            MeshFilter.sharedMesh.SetVertices(Cache);
            // The bounds are set to the box around the new vertices: min (-1, 0, 0) and max (1, 2,
            // 0) give center (0, 1, 0) and extents (1, 1, 0).
            var extents = (max - min) * 0.5f;
            var center = min + extents;
            localBounds.center = center;
            localBounds.extents = extents;
            _mesh.bounds = localBounds;
        }

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();
            UpdateVertexes();
            // After the vertices are rebuilt, the shadow is moved to the root bone's x through the
            // X extension.
            transform.position = transform.position.X(SpriteSkin.rootBone.position.x);
        }
    }
}
