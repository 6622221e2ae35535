using System;
using System.Linq;
using System.Reflection;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.UI.QuickBar;
using CodeBase.View.Controllers.Enemies.Death;
using View.UI.QuickBar;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.UIControls;
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Animation;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Hero.Death;
using CodeBase.View.Core.Tooltip;
using CodeBase.View.Fx.Overlay;
using Data.Services;
using Data.Stats;
using Gameplay.BehaviourModules.Tutorial;
using Infrastructure.Location;
using Infrastructure.States.GameStates;
using CodeBase.StaticData.Data;
using StaticData.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using View.Controllers.HoldingSkills;
using View.Controllers.Items;
using View.Controllers.Loot;
using View.SceneText;
using TMPro;
using View.Controllers.StageDialogs.SpeechAudio;
using View.Components.VisualFx;
using View.UI.Cursor.Processors;
using Assets.CodeBase.View.ItemContainers;
using View.TechArt.LowStatFx;
using Zenject;

namespace Game.Tests
{
    /// <summary>
    /// A location as its scene would hold it, built once per test run in a scene of its own:
    /// LocationInstaller run through a SceneContext, its prefab fields and every empty inspector
    /// field filled with blank placeholders (as the start does), a new game's progress and player,
    /// and LocationLoopState entered on the first RunFrames, which runs its LocationFeature each frame.
    /// </summary>
    public static class Location
    {
        private static readonly MethodInfo FillInspectorFields =
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static);

        private static readonly Lazy<SceneContext> Built = new Lazy<SceneContext>(Build);

        private static readonly Lazy<LocationLoopState> Loop = new Lazy<LocationLoopState>(() =>
        {
            _ = Built.Value;
            LocationLoopState loop = Booted.Resolve<LocationLoopState>();
            loop.Enter();
            return loop;
        });

        private static GameObject _prefabs;

        public static DiContainer Container => Built.Value.Container;

        public static T Resolve<T>() => Container.Resolve<T>();

        public static HeroController Hero => Resolve<HeroController>();

        public static Player Player => Player.Get;

        /// <summary>A monster of the given HP set up by the enemy pack, registered and active, under the pointer over the battle.</summary>
        public static MinionController Monster(float maxHp = 100f)
        {
            EnemyPackController pack = Resolve<EnemyPackController>();
            MinionController monster = pack.SetupRegisteredAndActivate(new Monster("Monster", maxHp), pack.transform, false, false);
            Resolve<Battle>().OnPointerEnter(null);
            RunFrames(1);
            monster.transform.position = (Vector2)Assets.CodeBase.View.UI.Cursor.CursorWorldPosition;
            return monster;
        }

        /// <summary>Engine frames, each followed by LocationLoopState's update (its LocationFeature).</summary>
        public static void RunFrames(int frames)
        {
            LocationLoopState loop = Loop.Value;
            for (int frame = 0; frame < frames; frame++)
            {
                EngineLoop.Frame();
                loop.Update();
            }
        }

        public static void RunFramesUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int frame = 0; frame < maxFrames && !condition(); frame++)
                RunFrames(1);
        }

        /// <summary>A key pressed through the engine's input stand-in for a frame, then released for a frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.SetKey(key, true);
            RunFrames(1);
            Input.SetKey(key, false);
            RunFrames(1);
        }

        private static SceneContext Build()
        {
            // The project's own scene loads end at the splashscreen; this scene is loaded beside it.
            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Splashscreen");
            Scene previous = SceneManager.GetActiveScene();
            SceneManager.LoadScene("Location", LoadSceneMode.Additive);
            Booted.RunFrames(1);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("Location"));

            var progress = new ProgressData("Location", Booted.Resolve<HeroStaminaConfig>());
            progress.Init(Booted.Resolve<PrimaryStatsConfig>());
            progress.Cache();
            Booted.Resolve<IProgressService>().Progress = progress;
            Player.Init(progress);

            _prefabs = new GameObject("LocationPrefabs");
            _prefabs.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(_prefabs);

            Fill(new GameObject("Location").AddComponent<LocationContainer>());
            // The scene's camera shakes through its ProCamera2D shake extension.
            new GameObject("CameraShake").AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake>();
            // The sound service's riposte fx, an abstract field its placeholder leaves empty: a mixer lerp.
            var riposteFx = new GameObject("RiposteFx").AddComponent<Assets.CodeBase.Sound.SoundFx.LerpSoundFx>();
            Fill(((Assets.CodeBase.Sound.SoundDirector)Booted.Resolve<Assets.CodeBase.Sound.ISoundService>()).SoundFxService.Riposte = riposteFx);
            var context = new GameObject("SceneContext").AddComponent<SceneContext>();
            LocationInstaller installer = context.gameObject.AddComponent<LocationInstaller>();
            var rootUITypes = (Type[])typeof(LocationInstaller).GetProperty("RootUITypes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(installer);
            installer.FxPrefab = Prefab("Fx", typeof(GameFx));
            installer.FxPrefab.GetComponent<GameFx>().HitFxPref = Prefab("HitFx", typeof(SpriteFX));
            // The gear panel and the blackout are children of the UI root (each hides its own object).
            // So are the inventory's two tabs and the map, trade, gold, pedestal, loot and player lines windows (each shows and hides its own object), the windows hidden until their states show them.
            Type[] windows = { typeof(View.Controllers.Map.MapView), typeof(View.Controllers.Items.Trade.TradeWindow), typeof(CodeBase.View.Controllers.Items.FillWithGold.FillWithGoldWindow), typeof(View.Controllers.Items.Trade.ConstrainedInventoryView), typeof(Assets.CodeBase.View.Controllers.Loot.LootController), typeof(View.UI.PlayerLines.PlayerLinesDialog) };
            installer.UIRootPrefab = Prefab("UIRoot", rootUITypes.Where(type => type != typeof(GearController) && type != typeof(Assets.CodeBase.View.Components.Animation.LadderBlackout) && type != typeof(GenericInventory) && type != typeof(QuestInventory) && !windows.Contains(type)).ToArray());
            Prefab("Gear", typeof(GearController)).transform.SetParent(installer.UIRootPrefab.transform);
            Prefab("Blackout", typeof(Assets.CodeBase.View.Components.Animation.LadderBlackout)).transform.SetParent(installer.UIRootPrefab.transform);
            foreach (Type window in windows)
                Prefab(window.Name, window).With(x => x.transform.SetParent(installer.UIRootPrefab.transform)).SetActive(false);
            View.Controllers.Items.Inventory inventory = installer.UIRootPrefab.GetComponent<View.Controllers.Items.Inventory>();
            UnityEngine.Object.DestroyImmediate(inventory.Generic.gameObject);
            UnityEngine.Object.DestroyImmediate(inventory.Quest.gameObject);
            (inventory.Generic = Prefab<GenericInventory>(typeof(RectTransform))).transform.SetParent(installer.UIRootPrefab.transform);
            (inventory.Quest = Prefab<QuestInventory>()).transform.SetParent(installer.UIRootPrefab.transform);
            installer.UIRootPrefab.GetComponent<CombatCursorProcessor>().TimingHintFx = Prefab<PlaceholderVisualFx>();
            installer.UIRootPrefab.GetComponent<CombatCursorProcessor>().ActiveFx.OnSprites = new[] { new Sprite() };
            foreach (SceneText sceneText in installer.UIRootPrefab.GetComponentsInChildren<SceneText>(true))
            {
                sceneText.Player.gameObject.AddComponent<TextMeshProUGUI>();
                sceneText.gameObject.AddComponent<Canvas>();
            }
            GridCellGameObject cell = Prefab<GridCellGameObject>();
            cell.Transform = (RectTransform)cell.gameObject.AddComponent(typeof(RectTransform));
            typeof(ContainerGameObject).GetField("_cellPref", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(inventory.Generic, cell.gameObject);
            GearSlotTypeId[] rings = { GearSlotTypeId.Ring1, GearSlotTypeId.Ring2, GearSlotTypeId.Ring3, GearSlotTypeId.Ring4 };
            installer.UIRootPrefab.GetComponentInChildren<GearController>(true).SlotControllers = rings.Select(ring => Prefab<GearSlotController>().With(x => x.SlotTypeId = ring)).ToArray();
            // The gear's empty shield (an asset in the scene): an offhand whose holding skill blocks half a blow.
            installer.UIRootPrefab.GetComponentInChildren<GearController>(true).EmptyShieldPrototype.Item =
                new Assets.CodeBase.Gameplay.Mechanics.Items.Offhands.Offhand { ShieldRadiusPx = 100, HoldingSkill = new Assets.CodeBase.Gameplay.Mechanics.Skills.HoldingSkill { EffectValue = 0.5f, StaminaDrain = 1 } };
            installer.UIRootPrefab.GetComponent<QuickBarController>().SkillCells = rings.Select(ring => Prefab<QuickBarSkillCell>()).ToArray();
            // A cell's formations are plain serialized classes, which the engine always creates, each with its objects.
            foreach (QuickBarSkillCell skillCell in installer.UIRootPrefab.GetComponent<QuickBarController>().SkillCells)
                skillCell.OneSlotFormation = skillCell.TwoSlotFormation = skillCell.ThreeSlotFormation = new QuickSkillCellFormation { Formation = new GameObject("Formation"),
                    BackFrameFilled = new GameObject("BackFrame").AddComponent<UnityEngine.UI.Image>(), Icons = new(), HintIcons = new() };
            var blowUp = Resources.Load<BlowUpConfig>("Visuals/Fx/CharacterBlow/blowUpConfig");
            blowUp.DefaultBlowUp = blowUp.GreenBlowUp = blowUp.BrownBlowUp = blowUp.DefaultBlowUpFire = blowUp.GreenBlowUpFire = blowUp.BrownBlowUpFire = Prefab("BlowUp", typeof(BlowUpDeath));
            // The hero death config's death screen and death animations are the inspector's prefabs: placeholders.
            var heroDeath = Resources.Load<HeroDeathConfig>("Gameplay/HeroDeath/Config");
            heroDeath.DeathScreenPref = Prefab<DeathScreenController>();
            foreach (DeathSetup setup in heroDeath.Setups)
                setup.Prefab = Prefab<DeathAnimator>();
            installer.MenuRootPrefab = Prefab("MenuRoot", typeof(MenuRoot));
            installer.HeroPrefab = Prefab("Hero", typeof(HeroController), typeof(ImpDialogController));
            // The hero's doll and the gear's doll hold a part for each body part.
            Doll(installer.HeroPrefab.GetComponent<HeroController>().Conductor);
            Doll(installer.UIRootPrefab.GetComponentInChildren<GearController>(true).Doll);
            // The hero's hitbox is a square on the player layer, about its body, which stands below the battle.
            installer.HeroPrefab.transform.position = new Vector3(0, -5);
            HeroHitDetector heroHitDetector = installer.HeroPrefab.GetComponent<HeroController>().HitDetector;
            heroHitDetector.HitBoxCollider.gameObject.layer = LayerMask.NameToLayer("Player");
            heroHitDetector.HitBoxCollider.points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
            installer.BattlePrefab = Prefab<Battle>();
            installer.EnemyPackPrefab = Prefab<EnemyPackController>();
            // The minion prefab's parts belong to its own controller; its hitbox is a square on the enemy layer.
            EnemyHitDetector hitDetector = (installer.EnemyPackPrefab.EnemyPref = Prefab<MinionController>()).HitDetector;
            hitDetector.gameObject.layer = LayerMask.NameToLayer("Enemy");
            hitDetector.HitBoxCollider.points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
            // A boss's hp bar carries its boss bars.
            installer.EnemyPackPrefab.BossHpBarPref = Prefab<StatBar>(typeof(BossBars));
            // The enemy bars' prefabs, which Resources holds in the build.
            var resources = (System.Collections.Generic.Dictionary<string, UnityEngine.Object>)typeof(ResourceManager).GetField("ResourceCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            resources["GUI/Prefabs/UI/RageBar"] = resources["GUI/Prefabs/UI/StaminaBar"] = Prefab<StatBar>();
            resources["GUI/Input/TargetLock/LockTarget"] = Prefab("LockTarget");
            installer.CursorShieldPrefab = Prefab<CursorShield>();
            installer.CursorShieldPrefab.ViewPref = Prefab<CursorShieldView>(typeof(Animator));
            installer.BloodPrefab = Prefab<Blood>();
            installer.ResidueSpawnerPrefab = Prefab<ResidueSpawner>();
            installer.LowStatPlayerFx = Prefab<LowStatPlayerFx>(typeof(Follow));
            installer.ParryIndicatorPrefab = Prefab<ParryIndicatorsSelector>();
            installer.SideBloodSplattersPrefab = Prefab<SideBloodSplatters>();
            typeof(LocationInstaller).GetField("_foregroundOutline", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(installer, Prefab<ForegroundOutline>());
            Fill(installer);
            // A scene's speech clip container holds at least its default set.
            new GameObject("Default").AddComponent<SpeechAudioClipSet>().transform.SetParent(installer.ClipSets.transform);
            // The move set's prefabs are the inspector's: placeholders.
            var moves = Resources.Load<MoveSetConfig>("Gameplay/WeaponMoveSets/Fists/fistsMoveSetConfig").MoveSequence.nodes;
            foreach (MoveNode node in moves.OfType<MoveNode>())
                node.Prefab = Prefab("Move", typeof(MoveConductor));
            moves.OfType<ChargingNode>().Single().Prefab = Prefab("Charge", typeof(MoveConductor));
            context.Installers.Add(installer);
            context.Run();

            SceneManager.SetActiveScene(previous);
            Booted.RunFrames(1);
            // As LocationEnterState refreshes the gear: the holding skill of the offhand.
            context.Container.Resolve<GearController>().RefreshHoldingSkill();
            // The trade dialog's background, hidden until the dialog opens.
            context.Container.Resolve<View.Controllers.Items.Trade.TradeWindow>().TradeDialog.Background.SetActive(false);
            // The tooltip's colour and armour set assets as its inspector holds them: an entry for each rarity and set.
            ItemTooltip itemTooltip = context.Container.Resolve<Tooltips>().ItemTooltip;
            itemTooltip.Colors.ColorsByRarity = Enum.GetValues<Mechanics.ItemRarity>().Select(x => new ColorsByRarity { Rarity = x }).ToList();
            itemTooltip.ArmorSets.ArmorSets = Enum.GetValues<CodeBase.Gameplay.Mechanics.Items.ArmorSetType>().Select(x => new ArmorSet { ArmorSetType = x }).ToList();
            return context;
        }

        private static T Prefab<T>(params Type[] more) where T : Component =>
            Prefab(typeof(T).Name, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

        private static GameObject Prefab(string name, params Type[] types)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(_prefabs.transform);
            foreach (Type type in types)
                Fill(gameObject.GetComponent(type) ?? gameObject.AddComponent(type));
            // Where its parts refer to the prefab's own components, they hold those, not placeholders.
            foreach (Component part in gameObject.GetComponentsInChildren<Component>(true))
                foreach (FieldInfo field in part ? part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : new FieldInfo[0])
                    if (field.GetValue(part) is Component value && value && value.gameObject != gameObject && Array.IndexOf(types, value.GetType()) >= 0)
                    {
                        field.SetValue(part, gameObject.GetComponent(value.GetType()));
                        UnityEngine.Object.DestroyImmediate(value.gameObject);
                    }
            // Doors belong to the scene, not to a prefab.
            foreach (Door door in gameObject.GetComponentsInChildren<Door>(true))
                UnityEngine.Object.DestroyImmediate(door.gameObject);
            return gameObject;
        }

        private static void Fill(Component component) => FillInspectorFields.Invoke(null, new object[] { component, 3 });

        private static void Doll(Assets.CodeBase.View.Components.Animation.HeroConductor conductor) =>
            conductor.Parts = ((Assets.CodeBase.View.Components.Animation.Doll.DollPart[])Enum.GetValues(typeof(Assets.CodeBase.View.Components.Animation.Doll.DollPart))).Select(part =>
            {
                var partObject = new GameObject(part.ToString());
                partObject.transform.SetParent(conductor.transform);
                var partController = partObject.AddComponent<Assets.CodeBase.View.Components.Animation.Doll.DollPartController>();
                partController.Part = part;
                Fill(partController);
                partController.Animator.runtimeAnimatorController = new RuntimeAnimatorController();
                return partController;
            }).ToArray();


        /// <summary>The enemy pack with a spot (at the pack) as its prefab holds in the build, where packs set up from data stand.</summary>
        public static EnemyPackController PackWithSpot()
        {
            EnemyPackController pack = Resolve<EnemyPackController>();
            if (pack.EnemySpots.Length == 0)
            {
                pack.EnemySpots = new[] { new GameObject("EnemySpot").transform };
                pack.EnemySpots[0].SetParent(pack.transform, false);
                typeof(EnemyPackController).GetField("_defaultSpotLocalPositions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pack, new[] { Vector3.zero });
            }
            return pack;
        }

        /// <summary>The quick bar's skill cells with their slot formations (plain serialized parts, each a layout object with its images), as the scene holds them.</summary>
        public static void FillSkillCellFormations()
        {
            MethodInfo placeholder = typeof(Start.Host).GetMethod("Placeholder", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (QuickBarSkillCell cell in Resolve<QuickBarController>().SkillCells)
                foreach (FieldInfo field in typeof(QuickBarSkillCell).GetFields().Where(f => f.FieldType == typeof(QuickSkillCellFormation) && f.GetValue(cell) == null))
                {
                    var formation = new QuickSkillCellFormation();
                    foreach (FieldInfo part in typeof(QuickSkillCellFormation).GetFields())
                        part.SetValue(formation, part.GetValue(formation) ?? placeholder.Invoke(null, new object[] { part.FieldType, cell.transform, part.Name, 1 }));
                    field.SetValue(cell, formation);
                }
        }

        /// <summary>The loot containers the hero's dialog, the drop area and the residue spawner refer to, placeholders that would be prefabs or
        /// filled chests: kept out of the scene's loot (under the prefab holder), as no loot lies in the scene without its contents.</summary>
        public static void LootPlaceholdersOutOfScene()
        {
            var watcher = Resolve<Assets.CodeBase.View.Controllers.Loot.ItemLootWatcherService>();
            foreach (var loot in UnityEngine.Object.FindObjectsOfType<Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController>(true).Where(x => x.name is "_itemLootContainer" or "ItemLootPrefab"))
            {
                watcher.RegisterDisappears(loot);
                loot.transform.SetParent(_prefabs.transform);
            }
        }

        /// <summary>The quick bar's four item cells under the UI root, as the scene holds them, each on its quick slot and hot key.</summary>
        public static QuickBarItemCell[] QuickBarItemCells()
        {
            QuickBarController quickBar = Resolve<QuickBarController>();
            if (quickBar.ItemCells.Length == 0)
            {
                quickBar.ItemCells = Enumerable.Range(0, 4).Select(_ => Container.InstantiatePrefabForComponent<QuickBarItemCell>(Prefab<QuickBarItemCell>(), quickBar.transform)).ToArray();
                foreach (string part in new[] { "InitializeItemCells", "SetItemCellsInputs" })
                    typeof(QuickBarController).GetMethod(part, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(quickBar, null);
            }
            return quickBar.ItemCells;
        }

        /// <summary>The enemy pack's loot container pool on a loot container prefab, as the scene's pack holds it (a placeholder object has no container).</summary>
        public static void LootContainerPool()
        {
            EnemyPackController pack = Resolve<EnemyPackController>();
            if (!pack.ItemLootContainerPref.GetComponent<Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController>())
                EnemyPackController.ItemLootContainerPool = PoolFactory.Create<Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController>("itemLootPool", pack.ItemLootContainerPref = Prefab<Assets.CodeBase.View.Controllers.Loot.ItemLootContainerController>().gameObject);
        }
    }
}
