using System.Reflection;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.Background;
using Assets.View.TechArt.PostProcessing;
using CodeBase.View.TechArt.PostProcessing;
using CodeBase.View.UI.SavePointMenu;
using CodeBase.View.UI.WindowService;
using Gameplay.EffectProcessing.Affection.Systems;
using Infrastructure.Injection.Systems;
using Infrastructure.InputService;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using UnityEngine.SceneManagement;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using View.TechArt.PostProcessing.VolumetricLight;
using Xunit;

namespace Game.Tests
{
    public class ViewsTests
    {
        [Fact]
        public void FxRequestsSwitchThePostProcessFeaturesOnAndOff()
        {
            IPostProcessServices post = Booted.Resolve<IPostProcessServices>();
            BlitRenderFeature ripple = Booted.Resolve<RipplePostEffectService>().RippleRenderFeature;
            BlitRenderFeature blur = Booted.Resolve<RadialBlurPostEffectService>().BlurRenderFeature;
            BlitRenderFeature daze = Booted.Resolve<DazePostEffectService>().DazeRenderFeature;
            BlitRenderFeature aberration = Booted.Resolve<ChromaticAberrationService>().AberrationRenderFeature;
            var feature = Booted.Resolve<ISystemFactory>().Create<DrawShaderEffectFxFeature>();
            GameEntity fx = Contexts.sharedInstance.game.CreateEntity();
            fx.AddWorldPosition(Vector3.zero);
            fx.isScreenBorderFx = true;
            fx.isFxRipple = true;

            feature.Execute();
            feature.Cleanup();
            feature.DeactivateReactiveSystems();
            post.Daze.StartEffect(0.5f);
            post.ChromaticAberration.Show();
            Assert.True(ripple.isActive && blur.isActive && daze.isActive && aberration.isActive);
            Assert.False(fx.isEnabled);

            Booted.RunFramesUntil(() => !ripple.isActive, 120);
            Assert.False(ripple.isActive);
            post.DisableAllPostProcessingFeatures();
            Booted.RunFrames(1);
            Assert.False(blur.isActive || daze.isActive || aberration.isActive);
        }

        [Fact]
        public void VolumetricLightIsOnWhileTheCameraIsInItsVolume()
        {
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            var prefab = new GameObject("VolumetricLight");
            prefab.SetActive(false);
            prefab.AddComponent<SpriteRenderer>();
            VolumetricLight light = prefab.AddComponent<VolumetricLight>();
            VolumetricLightFeature feature = light.VolumetricLightFeature = ScriptableObject.CreateInstance<VolumetricLightFeature>();
            light.VolumetricLightMaterial = new Material(Shader.Find("Hidden/VolumetricLight"));
            light.CullRenderers = new Renderer[0];
            GameObject instance = Booted.Container.InstantiatePrefab(prefab);
            feature.SetActive(false);
            instance.SetActive(true);

            Booted.RunFrames(1);
            Assert.True(feature.isActive);
            camera.transform.position = new Vector3(20, 0, 0);
            Booted.RunFrames(1);
            Assert.False(feature.isActive);

            Object.Destroy(instance);
            Object.Destroy(prefab);
            Object.Destroy(camera);
        }

        [Fact]
        public void LoadingCurtainFadesOutOnceEveryShowIsHidden()
        {
            LoadingCurtain curtain = Booted.Resolve<LoadingCurtain>();
            Booted.RunFrames(1);

            curtain.ShowDefault();
            curtain.ShowDefault();
            curtain.Hide();
            Booted.RunFrames(300);
            Assert.True(curtain.Curtain.activeSelf);

            curtain.Hide();
            Booted.RunFramesUntil(() => !curtain.Curtain.activeSelf, 300);
            Assert.False(curtain.Curtain.activeSelf);
            Assert.Equal(0, curtain.BgImage.color.a);
        }

        [Fact]
        public void BlackoutFadesInStepsThenDissolvesAndDeactivates()
        {
            var blackout = (LadderBlackout)Booted.Resolve<IBlackout>();
            blackout.Steps = 4;
            blackout.TotalTime = 0.2f;
            bool blackedOut = false;

            blackout.SetActive(true);
            blackout.BlackOut(() => blackedOut = true);
            Booted.RunFramesUntil(() => blackedOut, 60);
            Assert.True(blackedOut);
            Assert.Equal(1, blackout.Image.color.a, 3);

            blackout.DissolveAndDeactivate();
            Booted.RunFramesUntil(() => !blackout.BlackoutActive, 60);
            Assert.False(blackout.gameObject.activeSelf);
            Assert.Equal(0, blackout.Image.color.a, 3);
            blackout.Steps = 0;
        }

        [Fact]
        public void PillarboxShowsStarsOutsideTheMenuScenes()
        {
            Pillarbox pillarbox = Booted.Resolve<Pillarbox>();
            Booted.RunFrames(1);
            pillarbox.Star = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);

            SceneManager.LoadScene("PillarboxTest", LoadSceneMode.Additive);
            Booted.RunFrames(1);
            Assert.Same(pillarbox.Star, pillarbox.Background.sprite);

            SceneManager.UnloadSceneAsync("PillarboxTest");
            Booted.RunFrames(1);
        }

        [Fact]
        public void ShowDuringTheCurtainsFadeCancelsIt()
        {
            LoadingCurtain curtain = Booted.Resolve<LoadingCurtain>();
            curtain.ShowDefault();
            curtain.Hide();
            Booted.RunFrames(150);
            Assert.True(curtain.BgImage.color.a < 1);

            curtain.ShowDefault();
            Booted.RunFrames(300);
            Assert.True(curtain.Curtain.activeSelf);
            Assert.Equal(1, curtain.BgImage.color.a);

            curtain.Hide();
            Booted.RunFramesUntil(() => !curtain.Curtain.activeSelf, 300);
        }

        [Fact]
        public void RadialBlurMaskFollowsTheMaskModeWhileActive()
        {
            RadialBlurPostEffectService blur = Booted.Resolve<RadialBlurPostEffectService>();
            Material material = blur.BlurRenderFeature.Material;
            blur.DefaultZoneMask = new Texture2D(2, 2);

            blur.SetEffectActive(true);
            blur.MaskMode = PostFxMaskMode.FullScreen;
            Booted.RunFrames(1);
            Assert.Same(Texture2D.whiteTexture, material.GetTexture("_BlurMask"));

            blur.MaskMode = PostFxMaskMode.Zone;
            Booted.RunFrames(1);
            Assert.Same(blur.DefaultZoneMask, material.GetTexture("_BlurMask"));
            blur.SetEffectActive(false);
        }

        [Fact]
        public void SavePointMenuOpensByItsIdAndItsCloseButtonReturnsToPlay()
        {
            var windows = (WindowService)Location.Resolve<IWindowService>();
            GameplayStateMachine states = Location.Resolve<GameplayStateMachine>();
            SavePointMenuWindow prefab = Prefab<SavePointMenuWindow>();
            typeof(BaseWindow).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prefab, WindowTypeId.SavePointMenu);
            Resources.Load<WindowsById>("Data/UI/WindowsById").Windows[WindowTypeId.SavePointMenu] = prefab;
            WindowTypeId closed = WindowTypeId.None;
            windows.OnClosed += id => closed = id;
            // The placeholder UIRoot carries GearController, whose Start hides its own object (in the game, the gear panel).
            Transform root = windows.WindowRoot;
            windows.WindowRoot = new GameObject("WindowRoot").transform;

            states.Enter<SavePointState>();
            windows.Open(WindowTypeId.SavePointMenu, new SavePointInfo { Id = "SavePoint" });
            Location.RunFrames(1);
            Assert.True(windows.IsOpened(WindowTypeId.SavePointMenu));

            var window = (SavePointMenuWindow)windows.OpenedWindows[0];
            window.CloseButton.onClick.Invoke();
            Location.RunFrames(1);
            windows.WindowRoot = root;
            Assert.False(windows.IsOpened(WindowTypeId.SavePointMenu));
            Assert.Equal(WindowTypeId.SavePointMenu, closed);
            Assert.True(window == null);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
        }

        [Fact]
        public void HeldMoveKeysMoveTheHeroThroughItsInputCommands()
        {
            Transform hero = Location.Hero.transform;
            InputService input = Booted.Resolve<InputService>();
            var actions = (InputActionsSet)typeof(InputService).GetField("_inputActionsSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(input);
            Location.RunFrames(1);
            float start = hero.position.x;

            actions.MoveRight.IsPressed = true;
            Location.RunFrames(10);
            actions.MoveRight.IsPressed = false;
            float right = hero.position.x;
            actions.MoveLeft.IsPressed = true;
            Location.RunFrames(10);
            actions.MoveLeft.IsPressed = false;

            Assert.True(right > start);
            Assert.True(hero.position.x < right);
        }

        [Fact]
        public void PauseMenuFreezesAndGreysThePlayUntilItIsLeft()
        {
            GameplayStateMachine states = Location.Resolve<GameplayStateMachine>();
            PauseMenu menu = Location.Resolve<MenuRoot>().PauseMenu;
            BlitRenderFeature grayscale = Booted.Resolve<PostProcessServices>().GetComponent<GrayscaleService>().GrayscaleRenderFeature;

            states.Enter<PauseMenuState>();
            Assert.True(Contexts.sharedInstance.game.isPaused && menu.gameObject.activeSelf && grayscale.isActive);
            Assert.Equal(0, Time.timeScale);

            states.Enter<PlayingState>();
            Assert.False(Contexts.sharedInstance.game.isPaused || menu.gameObject.activeSelf || grayscale.isActive);
            Assert.Equal(1, Time.timeScale);
        }

        /// <summary>A prefab of T as the inspector would hold it (under a switched-off holder), its fields filled with placeholders.</summary>
        private static T Prefab<T>() where T : Component
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var prefab = new GameObject(typeof(T).Name);
            prefab.transform.SetParent(holder.transform);
            T component = prefab.AddComponent<T>();
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { component, 3 });
            return component;
        }
    }
}
