/*
 * Drives the game's view layer under xUnit, running real components frame by frame and asserting
 * on what they show. Each test resolves services from the Booted or Location container, changes
 * input flags, entities or component fields, and advances time with RunFrames or RunFramesUntil.
 * It then checks active flags, texts, sprites or the current gameplay state type. The tests share
 * global state: Contexts.sharedInstance.game, Time.timeScale, assets loaded from Resources and
 * resolved singletons. Many therefore put back what they changed before asserting, so a failed
 * assertion does not leave the change behind for later tests.
 */
using System.Linq;
using System.Reflection;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.Background;
using Assets.CodeBase.View.UI.UIControls;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.View.Core.Tooltip;
using Mechanics;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.UI.Cursor;
using View.UI.Cursor.Processors;
using Assets.View.TechArt.PostProcessing;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using CodeBase.Gameplay.ViewInfrastructure.CameraShake;
using CodeBase.View.Controllers.Locations.SpawnPoints;
using CodeBase.View.TechArt.PostProcessing;
using CodeBase.View.UI.SavePointMenu;
using CodeBase.View.UI.WindowService;
using Gameplay.EffectProcessing.Affection.Systems;
using Infrastructure.Injection.Systems;
using Infrastructure.InputService;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using UnityEngine.SceneManagement;
using View.Controllers.Locations.SpawnPoints;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using View.TechArt.PostProcessing.VolumetricLight;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Holds no fields and no constructor; every test reaches the running game only through the
    /// static Booted, Location, Repo and Contexts entry points.
    /// </summary>
    public class ViewsTests
    {
        [Fact]
        public void FxRequestsSwitchThePostProcessFeaturesOnAndOff()
        {
            // Each post effect service exposes its BlitRenderFeature, so the test reads the
            // isActive flags directly rather than through the services.
            IPostProcessServices post = Booted.Resolve<IPostProcessServices>();
            BlitRenderFeature ripple = Booted.Resolve<RipplePostEffectService>().RippleRenderFeature;
            BlitRenderFeature blur = Booted.Resolve<RadialBlurPostEffectService>().BlurRenderFeature;
            BlitRenderFeature daze = Booted.Resolve<DazePostEffectService>().DazeRenderFeature;
            BlitRenderFeature aberration = Booted.Resolve<ChromaticAberrationService>().AberrationRenderFeature;
            // The system is built through ISystemFactory and then driven by hand: one Execute, one
            // Cleanup, then DeactivateReactiveSystems, so it stops collecting entities once this
            // single pass is done.
            var feature = Booted.Resolve<ISystemFactory>().Create<DrawShaderEffectFxFeature>();
            // The fx entity sits at the origin and carries both the screen-border and ripple
            // flags. The test expects it to switch on ripple and blur, while daze and chromatic
            // aberration come from the direct service calls.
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
            // The feature consumes the request entity: after Execute and Cleanup it is no longer
            // enabled.
            Assert.False(fx.isEnabled);

            // Ripple is expected to switch itself off within 120 frames. The other three stay on
            // until DisableAllPostProcessingFeatures, which needs one more frame to take effect.
            Booted.RunFramesUntil(() => !ripple.isActive, 120);
            Assert.False(ripple.isActive);
            post.DisableAllPostProcessingFeatures();
            Booted.RunFrames(1);
            Assert.False(blur.isActive || daze.isActive || aberration.isActive);
        }

        [Fact]
        public void VolumetricLightIsOnWhileTheCameraIsInItsVolume()
        {
            // Tagged MainCamera so that Camera.main resolves to it; its position decides whether
            // it is inside the light's volume.
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            var prefab = new GameObject("VolumetricLight");
            // The prefab stays inactive while its fields are filled, so the light's Awake and
            // OnEnable do not run against empty fields.
            prefab.SetActive(false);
            prefab.AddComponent<SpriteRenderer>();
            VolumetricLight light = prefab.AddComponent<VolumetricLight>();
            // The chained assignment stores one new feature asset both in the light and in the
            // local used by the assertions.
            VolumetricLightFeature feature = light.VolumetricLightFeature = ScriptableObject.CreateInstance<VolumetricLightFeature>();
            light.VolumetricLightMaterial = new Material(Shader.Find("Hidden/VolumetricLight"));
            light.CullRenderers = new Renderer[0];
            // Instantiated through the container so that the copy gets its injections before it is
            // enabled.
            GameObject instance = Booted.Container.InstantiatePrefab(prefab);
            // The feature is switched off first, so the later true reading can only come from the
            // light.
            feature.SetActive(false);
            instance.SetActive(true);

            Booted.RunFrames(1);
            Assert.True(feature.isActive);
            // With the camera at the origin the feature is on. Moving the camera to x = 20 is
            // expected to take it out of the volume, and one frame later the feature is off.
            camera.transform.position = new Vector3(20, 0, 0);
            Booted.RunFrames(1);
            Assert.False(feature.isActive);

            Object.Destroy(instance);
            Object.Destroy(prefab);
            Object.Destroy(camera);
        }

        [Fact]
        public void ABeamGroupReportsItsStateOnWhenAChildIsHitAndOffOnceNoneIs()
        {
            _ = Location.Container; // built first, so the group is not placed in a scene the start unloads
            var group = new GameObject("BeamGroup");
            // The group stays inactive until the consumer and the handler are in place, so the
            // checker's enabling already sees its child.
            group.SetActive(false);
            var consumer = new GameObject("Consumer").AddComponent<DropletPuzzlePuzzleBeamConsumer>();
            consumer.transform.SetParent(group.transform);
            // The consumer accepts AllColors, and the hit below uses Blue.
            consumer.Color = PuzzleColor.AllColors;
            consumer.OnBeamActivated = new UnityEngine.Events.UnityEvent(); // as the engine serializes it
            PuzzleGroupBeamSolveChecker checker = group.AddComponent<PuzzleGroupBeamSolveChecker>();
            var states = new System.Collections.Generic.List<bool>();
            // Every state change is appended, so both the order and the count of reports are
            // checked.
            checker.OnStateChanged += states.Add;
            group.SetActive(true);

            consumer.BeamInteraction(PuzzleColor.Blue);
            // One hit followed by three frames with no further hits should give exactly one report
            // of true followed by one of false.
            Booted.RunFrames(3);
            // The group is destroyed before the assertion, so it is removed even when the
            // assertion fails.
            Object.Destroy(group);

            Assert.Equal(new[] { true, false }, states);
        }

        [Fact]
        public void LoadingCurtainFadesOutOnceEveryShowIsHidden()
        {
            LoadingCurtain curtain = Booted.Resolve<LoadingCurtain>();
            Booted.RunFrames(1);

            // Two shows and one hide leave one show outstanding, so the curtain must still be up
            // after 300 frames.
            curtain.ShowDefault();
            curtain.ShowDefault();
            curtain.Hide();
            Booted.RunFrames(300);
            Assert.True(curtain.Curtain.activeSelf);

            // The second Hide balances the count, and the fade runs until the curtain object
            // deactivates with its background alpha at 0.
            curtain.Hide();
            Booted.RunFramesUntil(() => !curtain.Curtain.activeSelf, 300);
            Assert.False(curtain.Curtain.activeSelf);
            Assert.Equal(0, curtain.BgImage.color.a);
        }

        [Fact]
        public void BlackoutFadesInStepsThenDissolvesAndDeactivates()
        {
            // Cast to the concrete LadderBlackout to set Steps and TotalTime, here 4 steps over
            // 0.2 seconds.
            var blackout = (LadderBlackout)Booted.Resolve<IBlackout>();
            blackout.Steps = 4;
            blackout.TotalTime = 0.2f;
            bool blackedOut = false;

            blackout.SetActive(true);
            // The callback flips the flag once the screen is fully black. By then the image alpha
            // must be 1 to three decimals.
            blackout.BlackOut(() => blackedOut = true);
            Booted.RunFramesUntil(() => blackedOut, 60);
            Assert.True(blackedOut);
            Assert.Equal(1, blackout.Image.color.a, 3);

            // Dissolving runs until BlackoutActive drops, leaving the object inactive and fully
            // transparent.
            blackout.DissolveAndDeactivate();
            Booted.RunFramesUntil(() => !blackout.BlackoutActive, 60);
            Assert.False(blackout.gameObject.activeSelf);
            Assert.Equal(0, blackout.Image.color.a, 3);
            // Steps is set back on the shared instance after the test.
            blackout.Steps = 0;
        }

        [Fact]
        public void PillarboxShowsStarsOutsideTheMenuScenes()
        {
            Pillarbox pillarbox = Booted.Resolve<Pillarbox>();
            Booted.RunFrames(1);
            // The star sprite is set after the first frame, and the assertion checks that this
            // same instance becomes the background once a non-menu scene loads.
            pillarbox.Star = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);

            // An additive load completes on the next frame, so one frame is run before reading the
            // sprite.
            SceneManager.LoadScene("PillarboxTest", LoadSceneMode.Additive);
            Booted.RunFrames(1);
            Assert.Same(pillarbox.Star, pillarbox.Background.sprite);

            // The test scene is unloaded again, and a frame lets the pillarbox react before the
            // next test.
            SceneManager.UnloadSceneAsync("PillarboxTest");
            Booted.RunFrames(1);
        }

        [Fact]
        public void ShowDuringTheCurtainsFadeCancelsIt()
        {
            LoadingCurtain curtain = Booted.Resolve<LoadingCurtain>();
            curtain.ShowDefault();
            curtain.Hide();
            // Halfway through a 300-frame window the fade is under way, so the alpha is already
            // below 1.
            Booted.RunFrames(150);
            Assert.True(curtain.BgImage.color.a < 1);

            // A new show during the fade must cancel it: 300 frames later the curtain is still
            // active with alpha back at exactly 1.
            curtain.ShowDefault();
            Booted.RunFrames(300);
            Assert.True(curtain.Curtain.activeSelf);
            Assert.Equal(1, curtain.BgImage.color.a);

            // The closing Hide and wait leave the shared curtain hidden for later tests.
            curtain.Hide();
            Booted.RunFramesUntil(() => !curtain.Curtain.activeSelf, 300);
        }

        [Fact]
        public void RadialBlurMaskFollowsTheMaskModeWhileActive()
        {
            RadialBlurPostEffectService blur = Booted.Resolve<RadialBlurPostEffectService>();
            // The test reads the material the render feature blits with, since the mask texture is
            // pushed onto it.
            Material material = blur.BlurRenderFeature.Material;
            // A fresh 2×2 texture makes the identity check tell the zone mask apart from
            // Texture2D.whiteTexture.
            blur.DefaultZoneMask = new Texture2D(2, 2);

            // The mask is updated per frame only while the effect is active, so it is switched on
            // first and off again at the end.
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
        public void SavePointMenuOpensByItsIdAndItsCloseButtonOrEscapeReturnsToPlay()
        {
            // The concrete WindowService is needed for OnClosed and OpenedWindows.
            var windows = (WindowService)Location.Resolve<IWindowService>();
            GameplayStateMachine states = Location.Resolve<GameplayStateMachine>();
            SavePointMenuWindow prefab = Prefab<SavePointMenuWindow>();
            // Reflection writes BaseWindow's private _type, so the prefab reports the same id it
            // is registered under.
            typeof(BaseWindow).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prefab, WindowTypeId.SavePointMenu);
            // The prefab is registered in the WindowsById asset loaded from Resources, so opening
            // by id instantiates it.
            Resources.Load<WindowsById>("Data/UI/WindowsById").Windows[WindowTypeId.SavePointMenu] = prefab;
            WindowTypeId closed = WindowTypeId.None;
            windows.OnClosed += id => closed = id;

            // The menu is opened from SavePointState, which closing is expected to leave for
            // PlayingState.
            states.Enter<SavePointState>();
            windows.Open(WindowTypeId.SavePointMenu, new SavePointInfo { Id = "SavePoint" });
            Location.RunFrames(1);
            Assert.True(windows.IsOpened(WindowTypeId.SavePointMenu));

            // The save point menu is the only open window, so it sits at index 0.
            var window = (SavePointMenuWindow)windows.OpenedWindows[0];
            window.CloseButton.onClick.Invoke();
            Location.RunFrames(1);
            Assert.False(windows.IsOpened(WindowTypeId.SavePointMenu));
            Assert.Equal(WindowTypeId.SavePointMenu, closed);
            // Unity's overloaded equality makes a destroyed window compare equal to null, which
            // proves closing destroyed it.
            Assert.True(window == null);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            // Escape from SavePointState must also return to PlayingState.
            states.Enter<SavePointState>();
            Location.PressKey(KeyCode.Escape);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
        }

        [Fact]
        public void HeldMoveKeysMoveTheHeroThroughItsInputCommands()
        {
            Transform hero = Location.Hero.transform;
            // The start position is read after a frame, so any settling on the first frame is not
            // counted as movement.
            Location.RunFrames(1);
            float start = hero.position.x;

            Input.SetKey(KeyCode.D, true);
            // Each key is held for 10 frames: D must move the hero right of the start, and A must
            // move it back left of the position reached.
            Location.RunFrames(10);
            Input.SetKey(KeyCode.D, false);
            float right = hero.position.x;
            Input.SetKey(KeyCode.A, true);
            Location.RunFrames(10);
            Input.SetKey(KeyCode.A, false);

            Assert.True(right > start);
            Assert.True(hero.position.x < right);
        }

        [Fact]
        public void PauseMenuFreezesAndGreysThePlayUntilItIsLeft()
        {
            PauseMenu menu = Location.Resolve<MenuRoot>().PauseMenu;
            // The grayscale feature is reached through a GrayscaleService component on the
            // PostProcessServices object.
            BlitRenderFeature grayscale = Booted.Resolve<PostProcessServices>().GetComponent<GrayscaleService>().GrayscaleRenderFeature;

            // One Escape pauses the game and must set the game pause flag, the active pause menu,
            // grayscale and a time scale of 0. The second Escape must reverse all four, with the
            // time scale back at 1.
            Location.PressKey(KeyCode.Escape);
            Assert.True(Contexts.sharedInstance.game.isPaused && menu.gameObject.activeSelf && grayscale.isActive);
            Assert.Equal(0, Time.timeScale);

            Location.PressKey(KeyCode.Escape);
            Assert.False(Contexts.sharedInstance.game.isPaused || menu.gameObject.activeSelf || grayscale.isActive);
            Assert.Equal(1, Time.timeScale);
        }

        /// <summary>
        /// Reads InputService's private _inputActionsSet, so tests set the WasPressed, WasReleased
        /// and IsPressed flags themselves instead of going through devices.
        /// </summary>
        private static InputActionsSet Actions() =>
            (InputActionsSet)typeof(InputService).GetField("_inputActionsSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Booted.Resolve<InputService>());

        [Fact]
        public void ShieldAndAttackButtonsReachTheHeroThroughItsInputCommandsAndTheBlowShowsItsDamage()
        {
            InputActionsSet actions = Actions();
            var blows = new System.Collections.Generic.List<Gameplay.Combat.Attacks.TakenDamage>();
            // Every blow the monster takes is collected. The Assert.Single below requires exactly
            // one.
            Location.Monster().Monster.DamageTaken += blows.Add;
            // Stamina is filled to its effective maximum before the shield and attack actions.
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);

            // Each flag is set for exactly one frame and then cleared, giving a single press or
            // release edge. Defending is read right after the press frame.
            actions.Shield.WasPressed = true;
            Location.RunFrames(1);
            actions.Shield.WasPressed = false;
            bool defending = Location.Hero.HeroDefense.Defending;
            actions.Shield.WasReleased = true;
            Location.RunFrames(1);
            actions.Shield.WasReleased = false;
            actions.Attack.WasReleased = true;
            Location.RunFrames(1);
            actions.Attack.WasReleased = false;
            // The blow can land several frames after the release, so the test waits up to 120
            // frames for it.
            Location.RunFramesUntil(() => blows.Count > 0, 120);
            var texts = Location.Resolve<View.SceneText.SceneTextMaker>();
            // Reflection reads SceneTextMaker's two private containers. The check looks through
            // all their SceneText children, inactive ones included, and a text counts as shown
            // when its x is below 9000.
            bool damageShown = new[] { "_damageContainer", "_heavyDamageContainer" }.Any(name => ((Transform)typeof(View.SceneText.SceneTextMaker).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(texts))
                .GetComponentsInChildren<View.SceneText.SceneText>(true).Any(text => text.transform.position.x < 9000));
            // Attacks are stopped and the pack is killed with five frames to settle before the
            // asserts, so a failing test leaves no fight running.
            Location.Hero.StopAttacking();
            Location.Resolve<CodeBase.Gameplay.Combat.HeroAttacks.Services.IHeroAttackService>().StopAllAttacks();
            Location.Resolve<Assets.CodeBase.View.Controllers.Enemies.EnemyPackController>().KillActivePack();
            Location.RunFrames(5);

            Assert.True(defending);
            Assert.False(Location.Hero.HeroDefense.Defending);
            // The single blow must come from a FastStrike.
            Assert.Equal(Mechanics.DamageOrigin.FastStrike, Assert.Single(blows).Origin);
            Assert.True(damageShown);
        }

        [Fact]
        public void TheHeroWalksThroughItsConductorAndLowHpShowsItsFx()
        {
            HeroConductor conductor = Location.Hero.Conductor;
            View.TechArt.LowStatFx.LowStatPlayerFx lowStat = Location.Resolve<View.TechArt.LowStatFx.LowStatPlayerFx>();
            Location.Player.RestoreFullHp();
            Location.RunFrames(1);
            // Read at full HP, so the low-HP fx is expected to be off.
            bool lowHpShown = lowStat.LowHpFx.gameObject.activeSelf;

            // MoveRight is held for two frames. Walking requires both the conductor flag and the
            // animator's Walking bool, and both must be false again afterwards.
            Actions().MoveRight.IsPressed = true;
            Location.RunFrames(2);
            Actions().MoveRight.IsPressed = false;
            bool walking = conductor.IsWalking && conductor.ImpAnimator.GetBool("Walking");
            // Losing 90 percent of max HP leaves a tenth: with a max of 100, 90 is taken and 10
            // remains.
            Location.Player.ModifyCurrentHp(-Location.Player.MaxHp.Effective * 0.9f);
            Location.RunFrames(2);
            // HP is restored before the asserts, but no frame runs after it, so the fx still shows
            // the low-HP state.
            Location.Player.RestoreFullHp();

            Assert.True(walking);
            Assert.False(conductor.IsWalking || conductor.ImpAnimator.GetBool("Walking"));
            Assert.False(lowHpShown);
            Assert.True(lowStat.LowHpFx.gameObject.activeSelf);
        }

        [Fact]
        public void TheNormalShakeLeavesAStrongShakeToItsOwnSystem()
        {
            // This standalone system handles normal shakes only. The strong shake must remain
            // enabled after its Execute and be consumed by the running systems within one frame.
            ShakeCameraSystem normalShakes = Location.Resolve<ISystemFactory>().Create<ShakeCameraSystem>();
            GameEntity strong = Assets.Entitas.CreateEntity.AsStrongCameraShake();
            GameEntity normal = Assets.Entitas.CreateEntity.AsCameraShake();

            normalShakes.Execute();
            bool strongLeft = strong.isEnabled, normalPlayed = !normal.isEnabled;
            Location.RunFrames(1);

            Assert.True(strongLeft && normalPlayed);
            Assert.False(strong.isEnabled);
        }

        [Fact]
        public void HudBarsFollowTheHerosHpStaminaRageAndBuildups()
        {
            HudContainer hud = Location.Resolve<HudContainer>();
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            // The rage bar is a copy of a filled prefab that the entity binds through AddRageBar,
            // with 30 rage out of 120.
            StatBar rageBar = Object.Instantiate(Prefab<StatBar>());
            player.RestoreFullHp();
            GameEntity raging = Contexts.sharedInstance.game.CreateEntity().AddRageBar(rageBar).AddRage(30).AddMaxRage(120);
            // The icon prefab's colours, as its inspector holds them: at least the one for elements without their own.
            hud.BuildupEffectsController.BuildupDisplayPrefab.ColorsByElement = new System.Collections.Generic.List<CodeBase.View.UI.StatusEffects.ColorByElement> { new CodeBase.View.UI.StatusEffects.ColorByElement { Element = Mechanics.Element.Unknown } };
            // The trap effect gets a buildup description with a threshold of 100 that applies
            // CursorTrapEffect, and the effect lasts 60.
            var trap = Gameplay.EffectProcessing.EffectDescription.FromId(Assets.CodeBase.StaticData.EntityIds.EffectTypeId.TrapStatusBuildup);
            trap.Buildup = new Gameplay.EffectProcessing.StatusEffects.BuildupDescription(100, 0, Gameplay.EffectProcessing.EffectParams.FromIdAsList(Assets.CodeBase.StaticData.EntityIds.EffectTypeId.CursorTrapEffect));
            trap.Effect.Duration = 60;
            // As its gainer applies it: with the buildup gained.
            EffectEntity buildup = StaticData.Repositories.Effects.EffectBuilding.StatusBuilder.ApplyStatus(trap, player, player).ReplaceBuildup(25);
            Location.RunFrames(1);

            player.ModifyCurrentHp(-10);
            player.ReduceStamina(5);
            Location.RunFrames(1);
            // The bars format with "0", so values are rounded: 90.4 out of 100 reads "90/100".
            Assert.Equal($"{player.CurrentHp:0}/{player.MaxHp.Effective:0}", hud.HpBar.AmountText.text);
            Assert.Equal($"{player.Stamina:0}/{player.MaxStamina.Effective:0}", hud.StaminaBar.AmountText.text);
            Assert.True(rageBar.gameObject.activeSelf);
            Assert.Equal("30", rageBar.AmountText.text);
            // The applied buildup must put exactly one icon under EffectsRoot.
            Assert.Equal(1, hud.BuildupEffectsController.EffectsRoot.childCount);

            // Zero rage hides the rage bar, and zero time left removes the buildup icon within two
            // frames.
            raging.ReplaceRage(0);
            buildup.ReplaceTimeLeft(0);
            Location.RunFrames(2);
            player.RestoreFullHp();
            Assert.False(rageBar.gameObject.activeSelf);
            Assert.Equal(0, hud.BuildupEffectsController.EffectsRoot.childCount);
            raging.Destroy();
        }

        [Theory]
        [InlineData(WeaponType.Sword, "sword")]
        [InlineData(WeaponType.Axe, "axe")]
        [InlineData(WeaponType.Blunt, "blunt")]
        [InlineData(WeaponType.Mace, "mace")]
        [InlineData(WeaponType.Hammer, "hammer")]
        public void TheCombatCursorChangesWithEachEquippedWeapon(WeaponType type, string cursorName)
        {
            GearController gear = Location.Resolve<GearController>();
            CombatCursorProcessor cursor = Location.Resolve<Assets.CodeBase.View.UI.Cursor>().CombatProcessor;
            // A fresh weapon of the given type with a new id, empty graphics and the fists move
            // set.
            var weapon = new Weapon { WeaponType = type, InstanceId = System.Guid.NewGuid(), Graphics = new Gameplay.GridItemContainers.ItemGraphics(),
                MoveSetConfig = Resources.Load<CodeBase.Gameplay.WeaponMoveSets.MoveSetConfig>("Gameplay/WeaponMoveSets/Fists/fistsMoveSetConfig") };

            // TryEquip returns the item it replaced, or null when the slot was empty.
            Item previous = gear.TryEquip(weapon);
            // The cursor sprite is read while the test weapon is equipped, before it is destroyed.
            Sprite shown = cursor.Combat;
            gear.DestroyItem(weapon);
            if (previous != null)
                gear.TryEquip(previous);

            Assert.Same(Resources.Load<CursorGraphicsConfig>($"GUI/Cursor/weaponCursors/{cursorName}/{cursorName}CursorConfig").CombatSprite, shown);
            // After restoring, the expected sprite is the default cursor when nothing was equipped
            // before, and otherwise the sword cursor.
            Assert.Same(Resources.Load<CursorGraphicsConfig>(previous == null ? "GUI/Cursor/weaponCursors/default/defaultCursorConfig" : "GUI/Cursor/weaponCursors/sword/swordCursorConfig").CombatSprite, cursor.Combat);
        }

        [Fact]
        public void MenuButtonsToggleTheGearAndMapMenus()
        {
            MenuController menu = Location.Resolve<MenuController>();
            GameplayStateMachine states = Location.Resolve<GameplayStateMachine>();
            GearController gear = Location.Resolve<GearController>();
            var gearButton = new GameObject("Gear").AddComponent<UnityEngine.UI.Button>();
            var mapButton = new GameObject("Map").AddComponent<UnityEngine.UI.Button>();
            MenuItem[] items = menu.MenuItems;
            // The menu is disabled and re-enabled around the swap, so what it reads on enable is
            // the two new buttons.
            menu.enabled = false;
            menu.MenuItems = new[] { new MenuItem { MenuItemId = MenuItemId.Gear, Button = gearButton }, new MenuItem { MenuItemId = MenuItemId.Map, Button = mapButton } };
            menu.enabled = true;

            gearButton.onClick.Invoke();
            // Gear must enter GearState, show the gear object and hide the HUD's HP bar.
            bool gearShown = states.InState<GearState>() && gear.gameObject.activeSelf && !Location.Resolve<HudContainer>().HpBar.gameObject.activeSelf;
            // Map clicked while gear is open must switch to MapState and hide the gear. A second
            // Map click must return to PlayingState.
            mapButton.onClick.Invoke();
            bool mapShown = states.InState<MapState>() && !gear.gameObject.activeSelf;
            mapButton.onClick.Invoke();
            menu.enabled = false;
            // The original items are put back the same way, disabling and then re-enabling.
            menu.MenuItems = items;
            menu.enabled = true;

            Assert.True(gearShown);
            Assert.True(mapShown);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            Assert.True(Location.Resolve<HudContainer>().HpBar.gameObject.activeSelf);
        }

        [Fact]
        public void TheBossBarsFollowTheBossHpAndStamina()
        {
            EnemyPackController pack = Location.Resolve<EnemyPackController>();
            StatBar previous = pack.BossHpBarPref;
            // The boss bar prefab is swapped for a filled StatBar that also carries BossBars. The
            // previous prefab is restored at the end.
            pack.BossHpBarPref = Prefab<StatBar>(typeof(BossBars));
            MinionController boss = pack.SetupRegisteredAndActivate(Repo.Enemies.Get(MonsterTypeId.Magician), pack.transform, false, false);
            Location.RunFrames(2);
            StatBar hpBar = boss.EnemyUI.GetBossBars().GetComponent<StatBar>();
            boss.MinionEntity.isShowStaminaBar = true;
            // Stamina is pinned to 100 for both the base maximum and the current value, so losing
            // 70 reads "30".
            boss.Monster.MaxStamina.Base = boss.Monster.Stamina = 100;

            boss.Monster.ModifyCurrentHp(-40);
            boss.Monster.ModifyStamina(-70);
            Location.RunFrames(1);
            // Both texts are read before the pack is killed.
            string hp = hpBar.AmountText.text, stamina = boss.MinionEntity.StaminaBar.AmountText.text;
            pack.KillActivePack();
            Location.RunFrames(5);
            pack.BossHpBarPref = previous;

            // The expected text pins the Magician's max HP at 1000: 1000 − 40 = 960.
            Assert.Equal("960/1000", hp);
            Assert.Equal("30", stamina);
        }

        [Fact]
        public void ASpawnerSwitchedOffAndOnStillLetsItsKillerKillOnceItHasSpawnedAll()
        {
            MinionController target = Location.Monster();
            var killer = new GameObject("Killer");
            // The killer stays inactive while the spawner child and its settings are added.
            killer.SetActive(false);
            killer.AddComponent<KillOnChildSpawnersFinished>().KillTarget = target;
            var spawnerObject = new GameObject("Spawner");
            spawnerObject.transform.SetParent(killer.transform);
            PeriodicObjectSpawner spawner = spawnerObject.AddComponent<PeriodicObjectSpawner>();
            var drop = new GameObject("SpawnedDrop");
            drop.SetActive(false);
            spawner.Items.Add(new GameObjectWithWeight { Prefab = drop });
            spawner.EndlessSpawn = false;
            spawner.SpawnCount = 2;
            // The spawner makes two spawns, and every delay and period is 0.1 seconds.
            spawner.SpawnDelayMin = spawner.SpawnDelayMax = spawner.SpawnPeriodMin = spawner.SpawnPeriodMax = 0.1f;
            killer.SetActive(true);
            Location.RunFrames(1);

            // The spawner is switched off and on after the first frame. The killer must still kill
            // its target within 120 frames.
            spawner.gameObject.SetActive(false);
            spawner.gameObject.SetActive(true);
            Location.RunFramesUntil(() => target.Monster.IsDead, 120);
            bool killed = target.Monster.IsDead;
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);
            Object.Destroy(killer);
            Object.Destroy(drop);
            // Spawned copies are found by their clone name, inactive ones included, and destroyed.
            foreach (GameObject spawned in Object.FindObjectsOfType<Transform>(true).Where(x => x.name == "SpawnedDrop(Clone)").Select(x => x.gameObject))
                Object.Destroy(spawned);

            Assert.True(killed);
        }

        [Fact]
        public void AnItemsTooltipShowsItsNameAndItsNumbers()
        {
            Tooltips tooltips = Location.Resolve<Tooltips>();
            var cuff = (Weapon)Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            // MaxDamage and Strength are set on the weapon from the repository before the tooltip
            // is shown.
            cuff.Stats[StatsMain.MaxDamage] = 4;
            cuff.Stats[StatsMain.Strength] = 3;

            // The tooltip is shown against a new cell RectTransform and then hidden; its texts are
            // read in between.
            tooltips.Show(cuff, rectTransform: (RectTransform)new GameObject("Cell", typeof(RectTransform)).transform);
            ItemTooltip tooltip = tooltips.ItemTooltip;
            string name = tooltip.ItemName.text, damage = tooltip.DamageText.text, stats = tooltip.StatsText.text;
            tooltips.Hide();

            Assert.Equal("UnclesCuff", name);
            // The damage line shows two values in the highlight colour, 0 and then 4.
            Assert.Equal("Damage <color=#FFD050>0</color> <color=#FFD050>4</color>", damage);
            Assert.Equal("<color=#1EFFE8>+3</color> Strength", stats.Trim());
        }

        /// <summary>A prefab of T as the inspector would hold it (under a switched-off holder), its fields filled with placeholders.</summary>
        private static T Prefab<T>(params System.Type[] more) where T : Component
        {
            // Under an inactive holder, added components get no Awake or OnEnable. The prefab's
            // own activeSelf stays true, so copies made with Object.Instantiate and no parent come
            // out active.
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var prefab = new GameObject(typeof(T).Name);
            prefab.transform.SetParent(holder.transform);
            T component = prefab.AddComponent<T>();
            // Prepend puts the main component first. Select adds each extra type lazily, during
            // the loop, and every part is passed with 3 to the private static FillInspectorFields.
            foreach (Component part in more.Select(prefab.AddComponent).Prepend(component))
                typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { part, 3 });
            return component;
        }
    }
}
