/*
 * On Awake, converts this object's world position to screen coordinates with the main camera and
 * passes them to the radial blur service on the same GameObject.
 */
using UnityEngine;

namespace CodeBase.View.TechArt.PostProcessing.Blur
{
    public class SetWorldPosCenterOnEnable : MonoBehaviour
    {
        global::View.TechArt.PostProcessing.Blur.RadialBlurPostEffectService _radialBlur;

        void Awake()
        {
            _radialBlur = GetComponent<global::View.TechArt.PostProcessing.Blur.RadialBlurPostEffectService>();
            _radialBlur.UpdateMaterialPosition(Camera.main.WorldToScreenPoint(transform.position));
        }
    }
}
