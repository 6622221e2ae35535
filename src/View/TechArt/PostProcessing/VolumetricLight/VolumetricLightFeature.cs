using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace View.TechArt.PostProcessing.VolumetricLight
{
    /// <summary>
    /// Draws the volumetric light of renderSettings while active. Create takes the current settings;
    /// UpdateCullRenderers replaces the renderers cut out of the light.
    /// </summary>
    public class VolumetricLightFeature : ScriptableRendererFeature
    {
        public VolumetricLightRenderSettings renderSettings = new VolumetricLightRenderSettings();

        private readonly List<Renderer> _cullRenderers = new List<Renderer>();

        public override void Create()
        {
            UpdateCullRenderers(renderSettings.CullRenderers);
        }

        public void UpdateCullRenderers(List<Renderer> cullRenderers)
        {
            _cullRenderers.Clear();
            _cullRenderers.AddRange(cullRenderers);
        }
    }
}
