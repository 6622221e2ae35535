using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.TechArt.PostProcessing.VolumetricLight
{
    /// <summary>
    /// What the volumetric light feature draws: the light box and its texture material, the light
    /// material, and the renderers cut out of the light with CullMaterial.
    /// </summary>
    [Serializable]
    public class VolumetricLightRenderSettings
    {
        public bool FullScreenVolumetricLight;
        public Material VolumetricLightMaterial;
        public Renderer LightRenderer;
        public Material LightMaterial;
        public Material CullMaterial;
        public List<Renderer> CullRenderers = new List<Renderer>();
    }
}
