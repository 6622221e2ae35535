using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.U2D;

namespace CodeBase.View.TechArt.PostProcessing.Shadows
{
    [ExecuteAlways]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class SpriteSkinOneBoneShadow : SpriteSkinShadow
    {
        [System.Serializable]
        public class AnchorY
        {
            public float LocalY;
            public float DeltaY;
            public float BaseDistance;
        }

        public Transform Target;
        public AnchorY StartAnchor = new AnchorY();
        public AnchorY EndAnchor = new AnchorY();
        public bool LockY;

        Transform _bone;
        float _boneLength;
        Vector3 _targetWorld;

        protected override void OnLateUpdate()
        {
            base.OnLateUpdate();

            // The vertices must be rebuilt first, because this step also picks the bone and the
            // bone length that the steps below use.
            UpdateVertexes();
            if (_bone == null)
                return;

            // The start is placed before directions are computed, since the angle and stretch are
            // measured from the new position.
            UpdateStartPosition();
            UpdateEndPosition();
            UpdateDirections(_targetWorld);
        }

        void UpdateEndPosition()
        {
            // The bone's far end is its local point at (length, 0, 0).
            var localEnd = new Vector3(_boneLength, 0.0f, 0.0f);
            var virtualEndWorld = _bone.localToWorldMatrix.MultiplyPoint(localEnd);
            var boneInParentLocal = transform.parent.worldToLocalMatrix.MultiplyPoint(virtualEndWorld);
            var parentScalaY = transform.parent.lossyScale.y;
            if (Target == null)
            {
                _targetWorld = CopyEndFromAnchor(boneInParentLocal, virtualEndWorld, parentScalaY);
                return;
            }

            // With a Target, only the height comes from it; x stays at the bone end and z is 0.
            _targetWorld = new Vector3(virtualEndWorld.x, Target.position.y, 0);
        }

        Vector3 CopyEndFromAnchor(Vector3 boneInParentLocal, Vector3 boneEndWorld, float parentScalaY)
        {
            var localY = EndAnchor.LocalY;
            // When locked, the end height moves by DeltaY times the bone end's offset beyond its
            // recorded rest. When unlocked, the method records that rest offset and uses LocalY
            // unchanged. The result becomes world space as the parent's y plus localY times the
            // parent's Y scale, with z set to 0.
            if (LockY)
                localY += (boneInParentLocal.y - EndAnchor.LocalY - EndAnchor.BaseDistance) * EndAnchor.DeltaY;
            else
                EndAnchor.BaseDistance = boneInParentLocal.y - EndAnchor.LocalY;

            return new Vector3(boneEndWorld.x, transform.parent.position.y + localY * parentScalaY);
        }

        void UpdateStartPosition()
        {
            var currentPosition = transform.position;
            var boneTransform = _bone.position;
            // The start always follows the bone horizontally.
            currentPosition.x = boneTransform.x;
            var parentScalaY = transform.parent.lossyScale.y;
            // Locked example with the parent at y 0 and scale 1, LocalY -0.5, BaseDistance 1 and
            // DeltaY 0.2: a bone at y 0.5 gives -0.5 + (0.5 + 0.5 - 1) * 0.2 = -0.5, and raising
            // the bone to 1.5 gives -0.3. When unlocked, the current gap and local height are
            // stored instead.
            if (LockY)
            {
                currentPosition.y = transform.parent.position.y + StartAnchor.LocalY * parentScalaY;
                currentPosition.y += (boneTransform.y - currentPosition.y - StartAnchor.BaseDistance * parentScalaY) * StartAnchor.DeltaY;
            }
            else
            {
                StartAnchor.BaseDistance = -(currentPosition.y - _bone.position.y) / parentScalaY;
                StartAnchor.LocalY = transform.localPosition.y;
            }

            transform.position = currentPosition;
        }

        void UpdateDirections(Vector3 target)
        {
            var pos = transform.position;
            var euler = transform.rotation.eulerAngles;

            var direction = (Vector2) (target - pos);
            // Dividing by the cosine of the X tilt stretches the vertical part so the tilted mesh
            // still points at the target; at 60 degrees the y part is doubled.
            direction.y /= Mathf.Cos(euler.x * Mathf.Deg2Rad);
            euler.z = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.position = pos;
            transform.rotation = Quaternion.Euler(euler);
            // The X scale is the start-to-target distance divided by the bone's length in world
            // units. For example, a distance of 3, a length of 1.5 and a bone X scale of 2 give 1.
            transform.ScaleX(direction.magnitude / _boneLength / _bone.lossyScale.x);
        }

        void UpdateVertexes()
        {
            // Deformed positions are in the skin's local space. They are taken to world space and
            // then into the bone's space, so the transform set afterwards places them.
            var verticalPositions = SpriteSkin.GetDeformedVertexPositionData();
            UpdateUsedBone();
            var sprite2World = SpriteSkin.transform.localToWorldMatrix;
            var world2Bone = _bone.worldToLocalMatrix;

            Cache.Clear();
            foreach (var vertexInSpriteLocal in verticalPositions)
            {
                var pointInWorld = sprite2World.MultiplyPoint(vertexInSpriteLocal);
                var vertexInSkinLocal = world2Bone.MultiplyPoint(pointInWorld);
                Cache.Add(vertexInSkinLocal);
            }

            MeshFilter.sharedMesh.SetVertices(Cache);
        }

        void UpdateUsedBone()
        {
            // The bone of the first vertex's first weight is taken as the single bone for the
            // whole sprite.
            var sprite = SpriteRenderer.sprite;
            var boneWeights = sprite.GetVertexAttribute<BoneWeight>(UnityEngine.Rendering.VertexAttribute.BlendWeight);
            var boneIndx = boneWeights[0].boneIndex0;
            _bone = SpriteSkin.boneTransforms[boneWeights[0].boneIndex0];
            _boneLength = sprite.GetBones()[boneIndx].length;
        }

        void OnDrawGizmosSelected()
        {
            // When the object is selected, draws the bone's end, the target and the shadow origin.
            if (_bone == null)
                return;

            var localEnd = new Vector3(_boneLength, 0, 0);
            var virtualEndWorld = _bone.localToWorldMatrix.MultiplyPoint(localEnd);

            Gizmos.color = new Color(0.7f, 0.3f, 0.9f, 1.0f);
            Gizmos.DrawWireSphere(virtualEndWorld, 0.2f);
            Gizmos.color = new Color(0.3f, 0.1f, 0.9f, 1.0f);
            Gizmos.DrawWireSphere(_targetWorld, 0.2f);
            Gizmos.color = new Color(0.99f, 0.99f, 0.9f, 1.0f);
            Gizmos.DrawWireSphere(transform.position, 0.1f);
        }
    }
}
