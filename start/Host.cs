/*
 * Builds the objects the project context would get from the editor and hands them to Zenject.
 * Start makes a hidden holder object that persists across scene loads, and adds BootstrapInstaller
 * to a new ProjectContext object. It fills each prefab field of the installer with a component
 * made under the holder, loads the installer's configs from Resources, and then installs it.
 * Prefab, FillInspectorFields and Placeholder give every empty serialized reference field of each
 * component a new blank value, and recurse into the components they add. The input and
 * post-processing prefabs also get extra children and components added by hand.
 */
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.UI.Background;
using Assets.View.TechArt.PostProcessing;
using CodeBase.Gameplay.Mechanics.Items.Durability;
using CodeBase.Sound;
using CodeBase.StaticData.Data;
using CodeBase.View.Controllers;
using CodeBase.View.TechArt.PostProcessing;
using Data.Stats;
using Infrastructure.Bootstrap;
using Infrastructure.InputService;
using Sound;
using StaticData.Data;
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using Zenject;
using Object = UnityEngine.Object;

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
            // The holder is inactive, so components created under it do not get Awake or OnEnable
            // while they sit there. DontDestroyOnLoad keeps the holder through scene loads.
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
            // LadderBlackout is built like the other prefabs, but this field takes its GameObject
            // rather than the component.
            installer.OuterBlackout = Prefab<LadderBlackout>(prefabs).gameObject;
            installer.Pillarbox = Prefab<Pillarbox>(prefabs);
            installer.PostProcessPrefab = PostProcessPrefab(prefabs);
            installer.DurabilityPriceList = Prefab<DurabilityPriceList>(prefabs);

            // Resources.Load gives null when no asset of that type is at the path, so a missing
            // config leaves its field null instead of failing here.
            installer.HeroStaminaConfig = Resources.Load<HeroStaminaConfig>("Configs/HeroStaminaConfig");
            installer.PrimaryStatsConfig = Resources.Load<PrimaryStatsConfig>("Configs/PrimaryStatsConfig");
            installer.WeaponScalingDmgStatConfig = Resources.Load<WeaponScalingDmgStatConfig>("Configs/WeaponScalingDmgStatConfig");
            installer.StatusEffectIconsConfig = Resources.Load<StatusEffectIconsConfig>("Configs/StatusEffectIconsConfig");
            installer.LoadScreenConfig = Resources.Load<LoadScreenConfig>("Configs/LoadScreenConfig");
            installer.WarmUpShaderVariantCollection = Resources.Load<ShaderVariantCollection>("Configs/WarmUpShaderVariantCollection");

            ProjectContext.Install(installer);
            return installer;
        }

        /// <summary>
        /// The object is named after the component type unless a name is given. It goes under the
        /// parent, so anything placed under the holder stays inactive.
        /// </summary>
        private static T Prefab<T>(GameObject parent, string name = null) where T : Component
        {
            var gameObject = new GameObject(name ?? typeof(T).Name);
            gameObject.transform.SetParent(parent.transform);
            T component = gameObject.AddComponent<T>();
            // With depth 3, an empty component field gets a new child carrying that component,
            // whose fields are filled at depth 2, and so on. At depth 0, component fields stay
            // empty.
            FillInspectorFields(component, 3);
            return component;
        }

        /// <summary>
        /// What the inspector would hold: each empty serialized reference gets a blank placeholder (a
        /// child object carrying the component, a blank asset, an empty collection).
        /// </summary>
        private static void FillInspectorFields(Component component, int depth)
        {
            // Walks from the concrete type up through its base classes and stops at the first type
            // whose namespace starts with UnityEngine, so the fields of engine base classes are
            // left alone. A type with no namespace counts as not UnityEngine. DeclaredOnly keeps
            // each field from being visited twice.
            for (Type type = component.GetType(); type != null && type.Namespace?.StartsWith("UnityEngine") != true; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Serialized as Unity decides it: the field is public or marked
                    // SerializeField, is not readonly, and is not NonSerialized. A field that
                    // already holds a value is skipped, except for a Unity object that compares
                    // equal to null, which is refilled. Value-type fields always box to a non-null
                    // value, so only null references get filled.
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
                    if (!serialized || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(component) is object value && !(value is Object asset && asset == null))
                        continue;

                    object placeholder = Placeholder(field.FieldType, component.transform, field.Name, depth);
                    if (placeholder != null)
                        field.SetValue(component, placeholder);
                }
            }
        }

        /// <summary>
        /// Checks the cases in this order and takes the first match. A type that matches no case,
        /// or a component type once depth reaches 0, gives null, and the field stays empty.
        /// Example: an AudioSource field at depth 3 gets a child named after the field that carries
        /// an AudioSource, and that component's fields are filled at depth 2.
        /// </summary>
        private static object Placeholder(Type type, Transform parent, string name, int depth)
        {
            if (type == typeof(GameObject))
                return Child(parent, name);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && depth > 0)
            {
                Component component = Child(parent, name).AddComponent(type);
                FillInspectorFields(component, depth - 1);
                return component;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                return ScriptableObject.CreateInstance(type);
            // Any other non-component Unity object is created only when its type has a public
            // parameterless constructor.
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)
                && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            // This is the non-generic IList, so a List<T> field gets an empty list, while a
            // Dictionary field matches no case and stays null.
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        private static GameObject Child(Transform parent, string name)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent);
            return gameObject;
        }

        /// <summary>
        /// Prefab fills the InputService's fields before the children below exist. The three rubber
        /// modes become children of its object, but none is assigned to a field here.
        /// </summary>
        private static InputService InputServicePrefab(GameObject parent)
        {
            InputService inputService = Prefab<InputService>(parent);
            inputService.gameObject.AddComponent<InputStickCursor>();
            StickCursorModeStack modeStack = Prefab<StickCursorModeStack>(inputService.gameObject, "StickCursorModeStack");
            // Prefab on the mode stack may already have put a new child into an empty
            // FallbackMode; this assignment replaces that value with the free-move mode.
            modeStack.FallbackMode = Prefab<FreeMoveStickCursorMode>(inputService.gameObject, "StickCursorMode_FreeMove");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_FocusTarget");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_DefendHero");
            Prefab<RubberStickCursorMode>(inputService.gameObject, "StickCursorMode_DefendFromTarget");
            return inputService;
        }

        /// <summary>
        /// The five effect services are added by hand beside PostProcessServices, which finds them
        /// with GetComponent. They are added after Prefab has already run its fill, and each one
        /// gets its own render feature.
        /// </summary>
        private static PostProcessServices PostProcessPrefab(GameObject parent)
        {
            PostProcessServices services = Prefab<PostProcessServices>(parent);
            GameObject gameObject = services.gameObject;
            gameObject.AddComponent<Animator>();
            gameObject.AddComponent<RipplePostEffectService>().RippleRenderFeature = RenderFeature();
            gameObject.AddComponent<DazePostEffectService>().DazeRenderFeature = RenderFeature();
            gameObject.AddComponent<RadialBlurPostEffectService>().BlurRenderFeature = RenderFeature();
            gameObject.AddComponent<ChromaticAberrationService>().AberrationRenderFeature = RenderFeature();
            gameObject.AddComponent<GrayscaleService>().GrayscaleRenderFeature = RenderFeature();
            return services;
        }

        /// <summary>
        /// Each call makes a new feature with its own material on the Hidden/Blit shader, so
        /// setting one effect's material properties leaves the other effects' materials untouched.
        /// </summary>
        private static BlitRenderFeature RenderFeature()
        {
            BlitRenderFeature feature = ScriptableObject.CreateInstance<BlitRenderFeature>();
            feature.Material = new Material(Shader.Find("Hidden/Blit"));
            return feature;
        }
    }
}
