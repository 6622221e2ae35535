/*
 * Drives a screen-space volumetric light effect for one light-box renderer. On enable it builds a
 * settings object holding a private copy of the effect material and hands it to the render
 * feature. Each Update it reads the video quality setting to choose the fog mode, or to turn the
 * effect off. It then switches the feature on only while the main camera is near this object, and
 * pushes the light's screen centre and tuning values into the copied material. The list of
 * renderers to cull is rebuilt from the inspector array plus an injected shared list. That rebuild
 * happens at setup and again whenever the shared list raises its Changed event.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Settings;
using Sirenix.Utilities;
using UnityEngine;

namespace View.TechArt.PostProcessing.VolumetricLight
{
    [ExecuteAlways]
    [RequireComponent(typeof(Renderer))]
    public class VolumetricLight : MonoBehaviour
    {
        /// <summary>
        /// Full width and height of the area around this object, in world units, where the camera
        /// must be for the effect to be active.
        /// </summary>
        public Vector2 ActivateVolumeSize = new Vector2(15, 10);

        [Header("Main Settings")] 
        public VolumetricLightFeature VolumetricLightFeature;
        public Material VolumetricLightMaterial;

        [Header("Fog Settings")]
        [Space(10)]
        public bool EnableFog = true;
        public Vector3 FogSize = new Vector3(20, 10, 0.05f);
        public Vector4 FogRemap = new Vector4(0, 1, 0, 1);
        public Vector3 WindSpeed = new Vector3(0.25f, 0.25f, -10);

        [Header("Render Settings")]
        [Space(10)]
        public bool FullScreenVolumetricLight;
        public Vector2 FullScreenVolumetricLightPosition;
        public Renderer[] CullRenderers;
        public Material CullMaterial;

        [Header("Light Settings")]
        public Color LightСolor = Color.white;

        [Range(0, 1)]
        public float Density = 0.85f;
        
        [Range(0, 1)]
        public float Decay = 0.9f;

        [Range(0, 1)]
        public float Weight = 0.2f;

        public float Posterize = 300;

        public int SamplesCount = 20;

        /// <summary>
        /// Shared by reference with the render feature after setup, so later changes to its cull
        /// list and material are seen by the feature.
        /// </summary>
        private VolumetricLightRenderSettings _vlFeatureSettings = new VolumetricLightRenderSettings();

        private Renderer _lightRenderer;
        private Material _lightMtl;
        private Camera _mainCamera;
        private VolumeLightRenderList _volumeLightRenderList;
        private ISettings _settings;

        private readonly int _lightCenterPropertyId = Shader.PropertyToID("_Center");
        private readonly int _lightColorPropertyId = Shader.PropertyToID("_Color");
        private readonly int _lightEnableFogPropertyId = Shader.PropertyToID("use_fog");
        private readonly int _lightFogPropertyId = Shader.PropertyToID("_Fog");
        private readonly int _lightFogRemapPropertyId = Shader.PropertyToID("_FogRemap");
        private readonly int _lightWindPropertyId = Shader.PropertyToID("_Wind");
        private readonly int _lightDensityPropertyId = Shader.PropertyToID("_Density");
        private readonly int _lightDecayPropertyId = Shader.PropertyToID("_Decay");
        private readonly int _lightWeightPropertyId = Shader.PropertyToID("_Weight");
        private readonly int _lightSamplesCountPropertyId = Shader.PropertyToID("_SamplesCount");
        private readonly int _lightPosterizePropertyId = Shader.PropertyToID("_Posterize");

        /// <summary>
        /// Injects the shared cull list and the settings. Until this runs, Update does nothing and
        /// no Changed subscription exists.
        /// </summary>
        [Zenject.Inject]
        public void Construct(VolumeLightRenderList volumeLightRenderList, ISettings settings)
        {
            _volumeLightRenderList = volumeLightRenderList;
            _settings = settings;
        }

        void OnEnable()
        {
            _lightRenderer = GetComponent<Renderer>();
            _mainCamera = Camera.main;

            _lightRenderer = GetComponent<Renderer>();

            _lightMtl = _lightRenderer.sharedMaterial;

            //Volumetric Light Render Settings
            SetupVolumetricLightRenderSettings();

            VolumetricLightFeature.Create();

            // Subscribes only if the shared list was already injected when the object was enabled.
            // OnDisable unsubscribes under the same check.
            if (_volumeLightRenderList != null) _volumeLightRenderList.Changed += RefreshCullRendererList;
        }

        private void OnDisable()
        {
            VolumetricLightFeature.SetActive(false);
            if (_volumeLightRenderList != null) _volumeLightRenderList.Changed -= RefreshCullRendererList;
        }

        private void Update()
        {
            if (_settings == null)
                return;
            
            // Performance turns the feature off and skips the distance test altogether. Fine and
            // Ultra only choose the fog mode. Any other value leaves EnableFog as it was set in
            // the inspector.
            switch (_settings.Video.CurrentVolumetrics)
            {
                case Settings.VideoVolumetrics.Performance:
                    VolumetricLightFeature.SetActive(false);
                    EnableFog = false;
                    return;
                case Settings.VideoVolumetrics.Fine:
                    EnableFog = false;
                    break;
                case Settings.VideoVolumetrics.Ultra:
                    EnableFog = true;
                    break;
            }

            if (CheckVolume())
            {
                VolumetricLightFeature.SetActive(true);
                // Writes into the copied material held by the settings, not into the
                // VolumetricLightMaterial asset.
                SetLightToMaterial(_vlFeatureSettings.VolumetricLightMaterial);
            }
            else
            {
                VolumetricLightFeature.SetActive(false);
            }
        }

        /// <summary>
        /// Uses only x and y, so camera depth is ignored. With the default 15 by 10 area, the
        /// effect is active while the camera is less than 7.5 units away horizontally and less than
        /// 5 units away vertically.
        /// </summary>
        private bool CheckVolume()
        {
            Vector3 wpos = _mainCamera.transform.position;
            Vector3 pos = transform.position;
            float xdiff = Mathf.Abs(wpos.x - pos.x);
            float ydiff = Mathf.Abs(wpos.y - pos.y);
            return xdiff < ActivateVolumeSize.x * 0.5 && ydiff < ActivateVolumeSize.y * 0.5;
        }

        private void SetupVolumetricLightRenderSettings()
        {
            _vlFeatureSettings.FullScreenVolumetricLight = FullScreenVolumetricLight; //Light will render on FULL screen
            // Copies the material so that per-frame property writes do not change the shared
            // asset. A new copy is made on every enable.
            _vlFeatureSettings.VolumetricLightMaterial = new Material(VolumetricLightMaterial); //Light material to draw
            _vlFeatureSettings.LightRenderer = _lightRenderer; //Light box
            _vlFeatureSettings.LightMaterial = _lightRenderer.sharedMaterial; //Light texture material
            _vlFeatureSettings.CullMaterial = CullMaterial;

            RefreshCullRendererList();

            //Assign it to render settings
            VolumetricLightFeature.renderSettings = _vlFeatureSettings;
        }

        /// <summary>
        /// Rebuilds the list from scratch so that repeated Changed events do not add the same
        /// renderers twice. It then passes the result to the feature.
        /// </summary>
        private void RefreshCullRendererList()
        {
            _vlFeatureSettings.CullRenderers.Clear();
            _vlFeatureSettings.CullRenderers.AddRange(CullRenderers.NoNulls());
            if (_volumeLightRenderList != null) _vlFeatureSettings.CullRenderers.AddRange(_volumeLightRenderList.Renderers);
            VolumetricLightFeature.UpdateCullRenderers(_vlFeatureSettings.CullRenderers);
        }

        private void SetLightToMaterial(Material material)
        {
            if (FullScreenVolumetricLight)
            {
                // In full-screen mode the centre comes straight from the inspector value, which is
                // taken to already be in the 0 to 1 screen range.
                material.SetVector(_lightCenterPropertyId, new Vector4(FullScreenVolumetricLightPosition.x, FullScreenVolumetricLightPosition.y, 0, 0));
            }
            else
            {
                Vector3 screenPosition = _mainCamera.WorldToScreenPoint(transform.position);
                // Divides pixel coordinates by the screen size to get 0 to 1 values. On a
                // 1920-pixel-wide screen, a light at x = 960 gives 0.5.
                Vector4 screenPositionVec4 = new Vector4(screenPosition.x / Screen.width, screenPosition.y / Screen.height, 0, 0);
                material.SetVector(_lightCenterPropertyId, screenPositionVec4);
            }

            material.SetColor(_lightColorPropertyId, LightСolor);

            VolumetricLightMaterialEnableFog(material, EnableFog);
            material.SetVector(_lightFogPropertyId, FogSize);
            material.SetVector(_lightFogRemapPropertyId, FogRemap);
            material.SetVector(_lightWindPropertyId, WindSpeed);
            material.SetFloat(_lightDensityPropertyId, Density);
            material.SetFloat(_lightDecayPropertyId, Decay);
            material.SetFloat(_lightWeightPropertyId, Weight);
            material.SetFloat(_lightSamplesCountPropertyId, SamplesCount);
            material.SetFloat(_lightPosterizePropertyId, Posterize);
        }

        private void VolumetricLightMaterialEnableFog(Material material, bool enableFog)
        {
            // Sets both the shader keyword and the use_fog integer, so the material's keyword and
            // its property always agree.
            if (enableFog)
            {
                material.EnableKeyword("USE_FOG");
                material.SetInt(_lightEnableFogPropertyId, 1);
            }
            else
            {
                material.DisableKeyword("USE_FOG");
                material.SetInt(_lightEnableFogPropertyId, 0);
            }
        }

        void OnDestroy()
        {
            _vlFeatureSettings.CullRenderers.Clear();
            // Pushes the now-empty list so the feature no longer holds the renderers this object
            // supplied.
            VolumetricLightFeature.UpdateCullRenderers(_vlFeatureSettings.CullRenderers);
        }
    }
}
