/*
 * Copies this object's transform and four inspector-tuned mask parameters into two materials every
 * frame, in edit mode as well as play mode. Both materials get the same values under the same
 * property names, so they read one shared mask. The materials are the assigned objects themselves,
 * not per-renderer copies, so every renderer using them picks up the values.
 */
using UnityEngine;

namespace View.TechArt
{
    [ExecuteAlways]
    public class OldMillSoftMaskController : MonoBehaviour
    {
        public Material InMaterial;
        public Material OutMaterial;

        [Space(5)] public float VerticalScale;
        public float HorizontalScale;
        public float Power;
        public float Trapezoidal;

        private static readonly int MaskPositionHash = Shader.PropertyToID("_MaskPosition");
        private static readonly int MaskRotationHash = Shader.PropertyToID("_MaskRotation");
        private static readonly int MaskVerticalScaleHash = Shader.PropertyToID("_MaskVerticalScale");
        private static readonly int MaskHorizontalScaleHash = Shader.PropertyToID("_MaskHorizontalScale");
        private static readonly int MaskPowerHash = Shader.PropertyToID("_MaskPower");
        private static readonly int MaskTrapezoidalHash = Shader.PropertyToID("_MaskTrapezoidal");

        private void Update()
        {
            // If either material is missing, the component switches itself off and stays off until
            // it is re-enabled, even if the material is assigned later.
            if (InMaterial == null || OutMaterial == null)
            {
                enabled = false;
                return;
            }

            Vector3 position = transform.position;
            Quaternion rotation = transform.rotation;

            // ReSharper disable once Unity.InefficientPropertyAccess
            InMaterial.SetVector(MaskPositionHash, position);
            // Rotation goes to the shader as Euler angles in degrees.
            InMaterial.SetVector(MaskRotationHash, rotation.eulerAngles);
            InMaterial.SetFloat(MaskVerticalScaleHash, VerticalScale);
            InMaterial.SetFloat(MaskHorizontalScaleHash, HorizontalScale);
            InMaterial.SetFloat(MaskPowerHash, Power);
            InMaterial.SetFloat(MaskTrapezoidalHash, Trapezoidal);

            // ReSharper disable once Unity.InefficientPropertyAccess
            OutMaterial.SetVector(MaskPositionHash, position);
            OutMaterial.SetVector(MaskRotationHash, rotation.eulerAngles);
            OutMaterial.SetFloat(MaskVerticalScaleHash, VerticalScale);
            OutMaterial.SetFloat(MaskHorizontalScaleHash, HorizontalScale);
            OutMaterial.SetFloat(MaskPowerHash, Power);
            OutMaterial.SetFloat(MaskTrapezoidalHash, Trapezoidal);
        }
    }
}
