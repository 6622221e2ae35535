using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace Assets.View.TechArt.PostProcessing
{
    /// <summary>
    /// Blits the camera image through Material while the feature is active; the post effect services
    /// switch it on and off and drive the material's values.
    /// </summary>
    public class BlitRenderFeature : ScriptableRendererFeature
    {
        public Material Material;

        public override void Create()
        {
        }
    }
}
