/*
 * Feeds four transform positions and the packed scale, alpha and value parameters into a private
 * copy of a soffits material every frame, in edit mode as well. The copy is made once from
 * SoffitsMaterial and put on this object's renderer, so changes never reach the template asset.
 * TurnOff and TurnOn hide and restore the soffits by swapping SoffitsAlpha with a saved value,
 * which Update then pushes to the shader.
 */
using UnityEngine;

namespace View.TechArt
{
    [ExecuteAlways]
    [RequireComponent(typeof(Renderer))]
    public class SoffitsController : MonoBehaviour
    {
        public Material SoffitsMaterial;

        [Space(5)] public Transform Soffit1Transform;
        public Transform Soffit2Transform;
        public Transform Soffit3Transform;
        public Transform Soffit4Transform;

        [Space(5)] public Vector4 VerticalScale;
        public Vector4 HorizontalScale;
        public Vector4 SoffitsAlpha;

        [Range(0f, 1f)] public float Value;

        private static readonly int Soffit1Hash = Shader.PropertyToID("_Soffit1");
        private static readonly int Soffit2Hash = Shader.PropertyToID("_Soffit2");
        private static readonly int Soffit3Hash = Shader.PropertyToID("_Soffit3");
        private static readonly int Soffit4Hash = Shader.PropertyToID("_Soffit4");
        private static readonly int SoffitsVerticalScaleHash = Shader.PropertyToID("_SoffitsVerticalScale");
        private static readonly int SoffitsHorizontalScaleHash = Shader.PropertyToID("_SoffitsHorizontalScale");
        private static readonly int SoffitsAlphaHash = Shader.PropertyToID("_SoffitsAlpha");
        private static readonly int SoffitsValueHash = Shader.PropertyToID("_SoffitsValue");

        private Material _soffitsMaterial;
        private Vector4 _lastSoffitsAlpha;

        public void TurnOff()
        {
            // The saved value is overwritten on each call, so two TurnOff calls in a row save zero
            // and the following TurnOn restores zero; TurnOn before any TurnOff also sets zero.
            _lastSoffitsAlpha = SoffitsAlpha;
            SoffitsAlpha = Vector4.zero;
        }

        public void TurnOn() =>
            SoffitsAlpha = _lastSoffitsAlpha;

        private void Update()
        {
            // A missing template switches the component off until it is re-enabled.
            if (SoffitsMaterial == null)
            {
                enabled = false;
                return;
            }

            // The copy is created lazily on the first Update that has a template, so it exists
            // only once Update has run.
            if (_soffitsMaterial == null)
            {
                _soffitsMaterial = new Material(SoffitsMaterial);
                GetComponent<Renderer>().material = _soffitsMaterial;
            }

            // ReSharper disable Unity.InefficientPropertyAccess
            _soffitsMaterial.SetVector(Soffit1Hash, Soffit1Transform.position);
            _soffitsMaterial.SetVector(Soffit2Hash, Soffit2Transform.position);
            _soffitsMaterial.SetVector(Soffit3Hash, Soffit3Transform.position);
            _soffitsMaterial.SetVector(Soffit4Hash, Soffit4Transform.position);

            _soffitsMaterial.SetVector(SoffitsVerticalScaleHash, VerticalScale);
            _soffitsMaterial.SetVector(SoffitsHorizontalScaleHash, HorizontalScale);
            _soffitsMaterial.SetVector(SoffitsAlphaHash, SoffitsAlpha);

            _soffitsMaterial.SetFloat(SoffitsValueHash, Value);
            // ReSharper restore Unity.InefficientPropertyAccess
        }
    }
}
