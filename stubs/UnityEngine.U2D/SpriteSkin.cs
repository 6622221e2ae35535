// Stand-in for the Unity engine: the 2D Animation package's SpriteSkin, deforming nothing.
using Unity.Collections;

namespace UnityEngine.U2D.Animation
{
    public class SpriteSkin : MonoBehaviour
    {
        public Transform rootBone;
        public Transform[] boneTransforms = new Transform[0];

        // No deformation runs, so there are never deformed vertices.
        public bool HasCurrentDeformedVertices() => false;

        public NativeArray<Vector3> GetDeformedVertexPositionData() => new NativeArray<Vector3>(0, Allocator.Temp);
    }
}
