using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.UI.Background;
using CodeBase.Gameplay.Mechanics.Items.Durability;
using CodeBase.Sound;
using CodeBase.StaticData.Data;
using CodeBase.View.Controllers;
using Data.Stats;
using Infrastructure.Bootstrap;
using Infrastructure.InputService;
using Sound;
using StaticData.Data;
using UnityEngine;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using Zenject;

namespace Start
{
    /// <summary>
    /// The engine's part of the start: the project context's GameObject with BootstrapInstaller on it,
    /// its inspector fields filled with blank placeholder prefabs and the configs from Resources/,
    /// installed and initialized through Zenject.
    /// </summary>
    public static class Host
    {
        public static BootstrapInstaller Start()
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            Object.DontDestroyOnLoad(prefabs);

            var installer = new GameObject("ProjectContext").AddComponent<BootstrapInstaller>();
            installer.SoundServicePrefab = Prefab<SoundDirector>(prefabs);
            installer.MusicServicePrefab = Prefab<MusicService>(prefabs);
            installer.AmbientServicePrefab = Prefab<AmbientService>(prefabs);
            installer.SoundVolumeServicePrefab = Prefab<SoundVolumeService>(prefabs);
            installer.InputServicePrefab = InputServicePrefab(prefabs);
            installer.LoadingCurtain = Prefab<LoadingCurtain>(prefabs);
            installer.OuterBlackout = Prefab<LadderBlackout>(prefabs).gameObject;
            installer.Pillarbox = Prefab<Pillarbox>(prefabs);
            installer.PostProcessPrefab = PostProcessPrefab(prefabs);
            installer.DurabilityPriceList = Prefab<DurabilityPriceList>(prefabs);

            installer.HeroStaminaConfig = Resources.Load<HeroStaminaConfig>("Configs/HeroStaminaConfig");
            installer.PrimaryStatsConfig = Resources.Load<PrimaryStatsConfig>("Configs/PrimaryStatsConfig");
            installer.WeaponScalingDmgStatConfig = Resources.Load<WeaponScalingDmgStatConfig>("Configs/WeaponScalingDmgStatConfig");
            installer.StatusEffectIconsConfig = Resources.Load<StatusEffectIconsConfig>("Configs/StatusEffectIconsConfig");
            installer.LoadScreenConfig = Resources.Load<LoadScreenConfig>("Configs/LoadScreenConfig");
            installer.WarmUpShaderVariantCollection = Resources.Load<ShaderVariantCollection>("Configs/WarmUpShaderVariantCollection");

            ProjectContext.Install(installer);
            return installer;
        }

        private static T Prefab<T>(GameObject parent, string name = null) where T : Component
        {
            var gameObject = new GameObject(name ?? typeof(T).Name);
            gameObject.transform.SetParent(parent.transform);
            return gameObject.AddComponent<T>();
        }

        private static InputService InputServicePrefab(GameObject parent)
        {
            InputService inputService = Prefab<InputService>(parent);
            Prefab<InputStickCursor>(inputService.gameObject);
            Prefab<StickCursorModeStack>(inputService.gameObject, "StickCursorModeStack");
            Prefab<FreeMoveStickCursorMode>(inputService.gameObject, "StickCursorMode_FreeMove");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_FocusTarget");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_DefendHero");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_DefendFromTarget");
            return inputService;
        }

        private static PostProcessServices PostProcessPrefab(GameObject parent)
        {
            PostProcessServices services = Prefab<PostProcessServices>(parent);
            services.gameObject.AddComponent<RipplePostEffectService>();
            services.gameObject.AddComponent<DazePostEffectService>();
            services.gameObject.AddComponent<RadialBlurPostEffectService>();
            services.gameObject.AddComponent<ChromaticAberrationService>();
            return services;
        }
    }
}
