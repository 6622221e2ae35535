/*
 * Holds shader values for a location and pushes them to the global shader state when applied.
 */
using System;
using UnityEngine;

namespace Assets.CodeBase.Data.World
{
    [Serializable]
    public class GlobalShaderParameters
    {
        public void Apply()
        {
            Shader.SetGlobalFloat(GlobalLightIntensity, LightIntensity);
        }
        
        /// <summary>
        /// Property id resolved once and shared by all instances.
        /// </summary>
        private static readonly int GlobalLightIntensity = Shader.PropertyToID("_GlobalLightIntensity");
        public float LightIntensity = 1;
    }
}
