/*
 * Shadow for a sprite skinned to several bones. It re-skins the sprite's bind-pose vertices with
 * flattened copies of each bone, whose heights above the root bone are scaled by DeltaYMultiplier
 * and re-based at the shadow's own height. A hash of the skin and bone matrices lets play mode
 * skip the rebuild when nothing has moved, while edit mode rebuilds every frame. After each
 * rebuild, the shadow is moved to the root bone's x.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.U2D.Animation;

namespace CodeBase.View.TechArt.PostProcessing.Shadows
{
    [ExecuteAlways]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class SpriteSkinTentacleShadow : SpriteSkinShadow
    {
        /// <summary>
        /// The fraction of a bone's height above the root bone that the shadow keeps; 0 lays every
        /// higher bone on the shadow's own line.
        /// </summary>
        public float DeltaYMultiplier;

        /// <summary>
        /// Hash of the matrices at the last rebuild.
        /// </summary>
        Hash128 _transformHash;
        /// <summary>
        /// The sprite's bone data, indexed like SpriteSkin.boneTransforms; only the lengths are
        /// used.
        /// </summary>
        SpriteBone[] _bones;

        protected override void Initialize()
        {
            base.Initialize();
            // SpriteRenderer is set by the base Initialize only when a SpriteSkin is assigned.
            _bones = SpriteRenderer.sprite.GetBones();
        }

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();
            // A changed bone count means the cached bone data no longer lines up with the
            // transforms, so it is read again.
            if (_bones.Length != SpriteSkin.boneTransforms.Length)
                Initialize();

            var hash = new Hash128();
            TransformHash(SpriteSkin, ref hash);

            // Outside play mode, the mesh is rebuilt every frame even when the hash has not
            // changed.
            if (Application.isPlaying && hash == _transformHash)
                return;

            _transformHash = hash;
            UpdateVertexes();
            transform.position = transform.position.X(SpriteSkin.rootBone.position.x);
        }

        void UpdateVertexes()
        {
            Deform(SpriteRenderer.sprite, SpriteRenderer.transform.worldToLocalMatrix, SpriteSkin.boneTransforms);
            MeshFilter.sharedMesh.SetVertices(Cache);
        }

        static void TransformHash(SpriteSkin spriteSkin, ref Hash128 hash)
        {
            var localToWorldMatrix = spriteSkin.transform.localToWorldMatrix;
            // The skin's matrix is hashed first. Each bone's matrix then gets its own hash, which
            // is appended, so both bone order and quantised movement of any bone change the
            // result.
            HashUtilities.QuantisedMatrixHash(ref localToWorldMatrix, ref hash);
            foreach (var t in spriteSkin.boneTransforms)
            {
                var boneWorldMatrixHash = new Hash128();
                var worldMatrix = t.localToWorldMatrix;
                HashUtilities.QuantisedMatrixHash(ref worldMatrix, ref boneWorldMatrixHash);
                HashUtilities.AppendHash(ref boneWorldMatrixHash, ref hash);
            }
        }

        void Deform(
            Sprite sprite,
            Matrix4x4 invRoot,
            Transform[] boneTransformsArray
        )
        {
            // Starts from the sprite's bind-pose positions and weights rather than the skin's
            // deformed output, so the shadow bones alone decide the shape.
            var vertices = sprite.GetVertexAttribute<Vector3>(UnityEngine.Rendering.VertexAttribute.Position);
            var boneWeights = sprite.GetVertexAttribute<BoneWeight>(UnityEngine.Rendering.VertexAttribute.BlendWeight);
            // This temporary array is filled for every bone below and disposed before the method
            // returns.
            var boneTransforms =
                new Unity.Collections.NativeArray<Matrix4x4>(boneTransformsArray.Length,
                    Unity.Collections.Allocator.Temp, Unity.Collections.NativeArrayOptions.UninitializedMemory);
            var rootPosition = SpriteSkin.rootBone.position;
            // The shadow's height minus the root's height, passed on to ShadowBoneTRSMatrix.
            var deltaY = transform.position.y - rootPosition.y;
            for (var i = 0; i < boneTransformsArray.Length; i++)
                boneTransforms[i] = ShadowBoneTRSMatrix(boneTransformsArray[i], _bones[i].length, deltaY);
            var bindPoses = sprite.GetBindPoses();
            PerformDeformLala(invRoot, vertices, boneWeights, boneTransforms, bindPoses);
            boneTransforms.Dispose();
        }

        void PerformDeformLala(
            Matrix4x4 rootInv,
            Unity.Collections.NativeSlice<Vector3> vertices,
            Unity.Collections.NativeSlice<BoneWeight> boneWeights,
            Unity.Collections.NativeArray<Matrix4x4> boneTransforms,
            Unity.Collections.NativeArray<Matrix4x4> bindPoses)
        {
            Cache.Clear();
            // The base class takes SpriteRenderer from the SpriteSkin's GameObject, so this matrix
            // and rootInv belong to the same transform and cancel out. Each vertex therefore ends
            // up in world space before the offset below.
            var localToWorldMatrix = SpriteSkin.transform.localToWorldMatrix;
            var rootPosition = transform.position.X(SpriteSkin.rootBone.position.x);
            var rootScale = SpriteSkin.rootBone.lossyScale;

            // With no bones, the cache stays empty and the bounds are left unchanged.
            if (boneTransforms.Length == 0)
                return;

            // Each skinning matrix is built as rootInv * (shadow bone * bind pose). A vertex goes
            // into the bone's bind space, out through the flattened bone into world space, then
            // into the renderer's local space.
            for (var i = 0; i < boneTransforms.Length; ++i)
            {
                Matrix4x4 bindPose = bindPoses[i];
                Matrix4x4 transformMatrix = boneTransforms[i];
                boneTransforms[i] = rootInv * (transformMatrix * bindPose);
            }

            var max = Vector3.one * float.MinValue;
            var min = Vector3.one * float.MaxValue;
            for (var i = 0; i < vertices.Length; ++i)
            {
                Vector4 position = vertices[i];
                var index0 = boneWeights[i].boneIndex0;
                var index1 = boneWeights[i].boneIndex1;
                var index2 = boneWeights[i].boneIndex2;
                var index3 = boneWeights[i].boneIndex3;
                // Linear blend of up to four bone influences, using the sprite's weights.
                position =
                    boneTransforms[index0].MultiplyPoint(position) * boneWeights[i].weight0 +
                    boneTransforms[index1].MultiplyPoint(position) * boneWeights[i].weight1 +
                    boneTransforms[index2].MultiplyPoint(position) * boneWeights[i].weight2 +
                    boneTransforms[index3].MultiplyPoint(position) * boneWeights[i].weight3;

                // This is relative to the shadow's own position, taken at the root bone's X where
                // the shadow is moved after this rebuild, unlike the simple shadow, which uses the
                // root bone.
                var posInSpriteSkinLocal = localToWorldMatrix.MultiplyPoint(position) - rootPosition;
                // Dividing by the root bone's X and Y scale keeps the mesh in unscaled units; z is
                // left as it is.
                posInSpriteSkinLocal.x /= rootScale.x;
                posInSpriteSkinLocal.y /= rootScale.y;
                Cache.Add(posInSpriteSkinLocal);
                min = Vector3.Min(min, posInSpriteSkinLocal);
                max = Vector3.Max(max, posInSpriteSkinLocal);
            }

            UpdateBounds(max, min);
        }

        void UpdateBounds(Vector3 max, Vector3 min)
        {
            // The bounds enclose the rebuilt vertices, from the min and max gathered in the vertex
            // loop.
            var extents = (max - min) * 0.5f;
            var center = min + extents;
            var localBounds = new Bounds
            {
                center = center,
                extents = extents
            };
            _mesh.bounds = localBounds;
        }

        Matrix4x4 ShadowBoneTRSMatrix(Transform bone, float length, float dy)
        {
            var boneTransform = bone.position;
            var localEnd = new Vector3(length, 0f, 0f);
            var virtualEndWorld = bone.localToWorldMatrix.MultiplyPoint(localEnd);

            var pos = transform.position.y;
            // Since dy minus pos reduces to minus the root's y, each height becomes the shadow's y
            // + DeltaYMultiplier * (height - root y), capped at the real height. Example: a shadow
            // at 0, a root at 1, a multiplier of 0.3 and a bone start at 3 give min(0.6, 3) = 0.6.
            boneTransform.y = System.Math.Min(pos + DeltaYMultiplier * (dy - pos + boneTransform.y), boneTransform.y);
            virtualEndWorld.y = System.Math.Min(pos + DeltaYMultiplier * (dy - pos + virtualEndWorld.y),
                virtualEndWorld.y);

            // The flattened bone keeps its start and points at its flattened end in the XY plane.
            // It is stretched along X by the new length over the bone length, while its Y and Z
            // scale stay 1, so the bone's other rotation and scale are dropped.
            var position = boneTransform;
            var direction = (Vector2) (virtualEndWorld - boneTransform);
            var rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
            var scale = new Vector3(direction.magnitude / length, 1, 1);

            return Matrix4x4.TRS(position, rotation, scale);
        }
    }
}
