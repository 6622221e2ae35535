/*
 * Tests for stage dialogs, the map, pedestals, the potion changer, levelling up and trading, run
 * against the shared location that `Location` and `Booted` provide. Each test assembles its scene
 * objects by hand through the private helpers (`Dialog`, `PlacedRoom`, `UiPrefab`, `Trader`,
 * `ItemIconPrefab`), which keep them inactive while building, fill their inspector fields by
 * reflection, inject them from `Location.Container` and only then activate them. The test then
 * drives play with `Location.RunFramesUntil`, using `AnimationsEnded` and `Choose` to push dialogs
 * through their animations and choices. Most tests copy any result they need, then put the
 * player's gold, profile, knowledge or quests back before asserting, so a failing assertion cannot
 * skip that cleanup.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.Data;
using Data.Services;
using CodeBase.Gameplay.Mechanics;
using Mechanics;
using Data.Trade;
using Infrastructure.Identifiers;
using Infrastructure.States.GameplayStates;
using System.Linq;
using System.Reflection;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Data.Knowledge;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Items;
using View.Controllers.Locations;
using View.Controllers.Map;
using Assets.CodeBase.View.Controllers.Locations;
using View.Controllers.Items.Trade;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tests share one player, inventory and progress through the static `Location` and
    /// `Booted` helpers, so each test restores the shared values it changes.
    /// </summary>
    public class TradeAndDialogsTests
    {
        /// <summary>The item icon prefab as the inspector holds it: an ItemGameObject with its fields filled.</summary>
        private static void ItemIconPrefab()
        {
            // The result is discarded; the property is read only for its getter's side effects
            // before the item cache is touched.
            _ = Location.Container;
            // Once the cached prefab carries an `ItemGameObject`, later calls return here and keep
            // the icon built by an earlier call.
            if (ItemGameCache.Instance.ItemGoPref.GetComponent<ItemGameObject>())
                return;
            var holder = new GameObject("Prefabs");
            // An inactive holder keeps the icon inactive in the hierarchy, so its scripts never
            // wake as a template, while copies instantiated from it still start active.
            holder.SetActive(false);
            var icon = new GameObject("ItemGo");
            icon.transform.SetParent(holder.transform);
            Fill(icon.AddComponent<ItemGameObject>(), 3);
            ItemGameCache.Instance.ItemGoPref = icon;
        }

        /// <summary>A room of the location with a floor and one door, as the scene holds it, placed at x.</summary>
        private static Room PlacedRoom(float x, out Door door)
        {
            _ = Location.Container;
            var room = new GameObject("Room");
            // The room stays inactive while its floor, door and ids are added, so its components
            // see the finished hierarchy only when it is switched on at the end.
            room.SetActive(false);
            room.transform.position = new Vector3(x, 0);
            room.AddComponent<UniqueId>().GenerateNewId();
            Fill(room.AddComponent<Room>(), 2);
            // A floor child with a 2D box collider and a `Floor` component, created without
            // changing its local position, so it sits at the room's x.
            new GameObject("Floor", typeof(BoxCollider2D), typeof(Floor)).transform.SetParent(room.transform, false);
            var doorObject = new GameObject("Door");
            doorObject.transform.SetParent(room.transform, false);
            // The door gets its own id because the doors schema in the map test pairs doors by
            // these id strings.
            doorObject.AddComponent<UniqueId>().GenerateNewId();
            door = doorObject.AddComponent<Door>();
            Fill(door, 2);
            // Filling the door can add `Door` components below it; all of them except the door
            // itself are destroyed at once, so the room has exactly one door.
            foreach (Door placeholder in doorObject.GetComponentsInChildren<Door>(true))
                if (placeholder != door)
                    Object.DestroyImmediate(placeholder.gameObject); // its exit's placeholder is no door of the room
            // Points the door at the id generated on its own object, the one the map test writes
            // into the doors schema.
            door.UniqueId = doorObject.GetComponent<UniqueId>();
            room.SetActive(true);
            return room.GetComponent<Room>();
        }

        /// <summary>A UI prefab of T as the inspector holds it: under a switched-off holder, on a RectTransform, its fields filled.</summary>
        private static T UiPrefab<T>() where T : Component
        {
            var holder = new GameObject("Prefabs");
            // As with the item icon, the inactive holder keeps the prefab's scripts from running,
            // while its instances start active.
            holder.SetActive(false);
            var prefab = new GameObject(typeof(T).Name);
            prefab.transform.SetParent(holder.transform);
            // Adding a `RectTransform` turns the object into a UI object before `T` is added, so
            // `T` sits on a UI transform.
            prefab.AddComponent(typeof(RectTransform));
            T component = prefab.AddComponent<T>();
            Fill(component, 2);
            return component;
        }

        /// <summary>
        /// Calls the private static `FillInspectorFields` of `Start.Host` by reflection, passing
        /// the component and depth through unchanged. If the method cannot be found, `GetMethod`
        /// returns null and the call throws a `NullReferenceException`.
        /// </summary>
        private static void Fill(Component component, int depth) =>
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { component, depth });

        [Fact]
        public void StageDialogPlaysItsLinesAndChoicesTakesAndGivesItemsAndMarksItSeen()
        {
            ItemIconPrefab();
            var inventory = Location.Resolve<Inventory>();
            // A quest entry prefab without a `RectTransform` is replaced by a new UI object
            // carrying a filled `QuestItemEntry`.
            if (!(inventory.Quest.EntryPrefab.transform is RectTransform)) // the quest inventory's row, a UI object
                Fill(inventory.Quest.EntryPrefab = new GameObject("QuestEntry", typeof(RectTransform)).AddComponent<QuestItemEntry>(), 3);
            // Points the progress service at the player's own game data, so collected progress and
            // dialog flags land where the asserts read them.
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            // The dialog gets a single actor named "cauldron".
            StageDialogController dialog = Dialog(DialogScenarioId.Technocauldron, "cauldron");
            GameObject gameObject = dialog.gameObject;
            string id = gameObject.GetComponent<UniqueId>().Id;
            // The hero must hold the machine part, because the "1_part" choice takes it away.
            inventory.AddItemWithResidueDrop(Repo.Items.Get(ItemPrototypeId.TheMachinePart));
            // The hero prefab's imp, as its inspector holds it: named, animated by its imp conductor alone.
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);

            // Starting the dialog switches the state machine to `DialogState` before any frame
            // runs.
            dialog.Play();
            Assert.Equal(typeof(DialogState), states.ActiveStateType);
            // Choosing the part takes the item and records the choice; the next asserts check both
            // once the following choices are on screen.
            Choose("1_part");
            ChoicesShown();
            Assert.False(inventory.Contains(ItemPrototypeId.TheMachinePart));
            Assert.Contains(Choice.MachinePartInTechnocauldron, Location.Player.Knowledge.Choices.MidgetCaves);
            Choose("1_valve");
            // Up to 3000 frames; `AnimationsEnded` always returns true, so only the dialog's end
            // stops the loop early.
            Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            // Collecting progress copies the dialog's seen flag into the dungeon state that the
            // last assert reads.
            Location.Resolve<IProgressService>().CollectProgress();
            Object.Destroy(gameObject);
            // Whether the part came back is read before it is removed again for later tests.
            bool returned = inventory.Contains(ItemPrototypeId.TheMachinePart);
            inventory.RemoveItem(ItemPrototypeId.TheMachinePart);
            // Removes the `CauldronFound` choice so later tests start without it.
            Location.Player.Knowledge.Choices.MidgetCaves.Remove(Choice.CauldronFound);

            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            Assert.True(returned);
            Assert.DoesNotContain(Choice.MachinePartInTechnocauldron, Location.Player.Knowledge.Choices.MidgetCaves);
            Assert.True(Location.Player.GameData.DungeonData.GetDungeonState(gameObject.scene.name).GetDialogSeen(id));
        }

        [Fact]
        public void StageDialogGivesGoldAndDeactivatesItsActorForGood()
        {
            _ = Location.Container;
            var inventory = Location.Resolve<Inventory>();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            StageDialogController dialog = Dialog(DialogScenarioId.FisherTownHallStandWithGold, "gold");
            // "gold" is the actor the dialog should hide once it has paid.
            GameObject gameObject = dialog.gameObject, gold = gameObject.transform.Find("gold").gameObject;
            int before = inventory.Gold;

            dialog.Play();
            Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            (int given, bool shown) = (inventory.Gold - before, gold.activeSelf);
            Object.Destroy(gameObject);
            // Restores the starting gold for later tests.
            inventory.Gold = before;

            Assert.Equal(1000, given);
            Assert.False(shown);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void StageDialogGivesAnItemIntoTheBag()
        {
            ItemIconPrefab();
            var inventory = Location.Resolve<Inventory>();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            // Three actors are built, and the dialog should put a `GoldenSkull` into the generic
            // bag.
            StageDialogController dialog = Dialog(DialogScenarioId.FisherTownHallStandWithSkull, "skull", "glass");

            dialog.Play();
            Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            // Checks the generic bag specifically, not the whole inventory.
            bool given = inventory.Generic.Contains(ItemPrototypeId.GoldenSkull);
            Object.Destroy(dialog.gameObject);
            // Removes the skull so later tests start without it.
            inventory.RemoveItem(ItemPrototypeId.GoldenSkull);

            Assert.True(given);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void StageDialogGrantsItsAchievementWhichIsMarkedFulfilled()
        {
            _ = Location.Container;
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            StageDialogController dialog = Dialog(DialogScenarioId.TownDog, "dog");
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);

            dialog.Play();
            // Choosing "pet_the_dog" should mark the `PetTheDog` achievement as fulfilled in the
            // player's achievements data.
            Choose("pet_the_dog");
            Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            Object.Destroy(dialog.gameObject);

            Assert.True(Location.Player.GameData.AchievementsData.Achievements[AchievementTypeId.PetTheDog].Fulfilled);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void TheBeastmasterTellsOfTheAcrobatsAfterASaveWithinTheOutro()
        {
            _ = Location.Container;
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);
            // Holds the circus knowledge, so its stage can be read after the dialog and put back
            // afterwards.
            var circus = Location.Player.Knowledge.Dialogs.Circus;
            var stage = circus.Stage;
            // Starts at `OutbreakOutroSeen`; the dialog is expected to move the stage on to
            // `KidnappedAcrobatsSeen`.
            circus.Stage = Data.Knowledge.Dungeons.Circus.CircusDialogStage.OutbreakOutroSeen; // as the outro's first save holds it
            // A named profile gives the outro's saves a folder of their own; it is set back to
            // null after the run.
            Location.Player.GameData.Profile = "test-circus"; // the outro saves twice
            StageDialogController dialog = Dialog(DialogScenarioId.CircusDialogs, "beastmaster", "circusWorker", "zooDoor", "magicVagonDoorDialog", "scaredMagicianDialog");
            // Adds the first hero position a second time, so the hero positions list holds two
            // entries.
            dialog.DialogHeroPositions.Add(dialog.DialogHeroPositions[0]); // the outro walks the hero to its second place

            dialog.Play();
            Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            // The stage is read before it is restored, and the assert checks this copy.
            var reached = circus.Stage;
            Object.Destroy(dialog.gameObject);
            circus.Stage = stage;
            Location.Player.GameData.Profile = null;

            Assert.Equal(Data.Knowledge.Dungeons.Circus.CircusDialogStage.KidnappedAcrobatsSeen, reached);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void StageDialogsEndOnTheirLeavingChoices()
        {
            _ = Location.Container;
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);
            // Collects the terms of dialogs that have not ended, so one failing assert names every
            // such term at once.
            var stillPlaying = new System.Collections.Generic.List<string>();
            const DialogScenarioId hint = DialogScenarioId.MillLibraryRavenAndUntransformedHint;
            // Each pair is a scenario and the choice term expected to close it; the hint scenario
            // appears three times, once for each of its leaving choices.
            foreach (var (scenario, term) in new[] { (DialogScenarioId.Technocauldron, "1_exit"), (hint, "librarian_hint_1"), (hint, "librarian_hint_2"), (hint, "wasnt_really_about_sleep") })
            {
                // Each run builds a fresh dialog with a "cauldron" actor, whatever the scenario.
                StageDialogController dialog = Dialog(scenario, "cauldron");

                dialog.Play();
                Choose(term);
                Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
                // A dialog still playing after 3000 frames did not end on its chosen term.
                if (dialog.IsPlaying())
                    stillPlaying.Add(term);
                Object.Destroy(dialog.gameObject);
            }

            Assert.Empty(stillPlaying);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void TheOldMillTrapSavesTheProgressBeforeItEnds()
        {
            _ = Location.Container;
            ProgressData progress = Location.Player.GameData;
            Booted.Resolve<IProgressService>().Progress = progress;
            string profile = progress.Profile;
            // A GUID in "N" format gives a profile no earlier run has used, so an existing save
            // folder can only come from this dialog.
            progress.Profile = "test-" + System.Guid.NewGuid().ToString("N");
            string folder = System.IO.Path.Combine(ReadWriteProgressService.SavesFolder, progress.Profile);
            StageDialogController dialog = Dialog(DialogScenarioId.MillForest3LiarsTrap, "door", "untransformedLiar", "leechSpawners", "darkness");

            dialog.Play();
            // The save is written on the thread pool, in real time, not in frames.
            Location.RunFramesUntil(() => { System.Threading.Thread.Sleep(1); return AnimationsEnded() && !dialog.IsPlaying(); }, 3000);
            // A save counts as written when the profile's folder exists and holds at least one
            // ".dat" file.
            bool saved = System.IO.Directory.Exists(folder) && System.IO.Directory.GetFiles(folder, "*.dat").Length > 0;
            Object.Destroy(dialog.gameObject);
            progress.Profile = profile;
            // Clears the trap flag the dialog sets, so later tests start without it.
            progress.KnowledgeData.DialogKnowledge.OldMill.UntransformedLiarTrappedTheHero = false;

            Assert.True(saved);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void TheMachineArrangementAsksForThePartAgainWhenTheHeroComesBackWithoutIt()
        {
            _ = Location.Container;
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);
            // The player-lines dialog shows whether the scene is asking the hero something.
            var lines = Location.Resolve<View.UI.PlayerLines.PlayerLinesDialog>();
            var caves = Location.Player.Knowledge.Dialogs.MidgetCaves;
            // With the guards marked as killed, each run of the scene starts after the guards'
            // part.
            caves.MachineGuardsKilled = true; // the guards' part of the scene (their actors' animations) already played
            StageDialogController dialog = Dialog(DialogScenarioId.TheMachineArrangement, "traitorLead");
            var asked = new System.Collections.Generic.List<bool>();

            // Runs the arrangement twice, the second time as the hero returning without the part;
            // the scene must ask again both times.
            for (int entry = 0; entry < 2; entry++)
            {
                dialog.Play();
                // Stops waiting as soon as the choices show or the dialog ends, whichever comes
                // first.
                Location.RunFramesUntil(() => AnimationsEnded() && (lines.IsActive || !dialog.IsPlaying()), 3000);
                asked.Add(lines.IsActive);
                // Answering "1_p_no" refuses, which lets the scene end without the part.
                if (lines.IsActive)
                    Choose("1_p_no");
                Location.RunFramesUntil(() => AnimationsEnded() && !dialog.IsPlaying(), 3000);
            }
            Object.Destroy(dialog.gameObject);
            (caves.IntroBossShowed, caves.MachineGuardsKilled) = (false, false);

            Assert.Equal(new[] { true, true }, asked);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void RefusingGreedsDealPlaysItsClosingOnce()
        {
            _ = Location.Container;
            ProgressData progress = Location.Player.GameData;
            Booted.Resolve<IProgressService>().Progress = progress;
            (Assets.CodeBase.Common.Game.DialogImp.ActorName, Assets.CodeBase.Common.Game.DialogImp.EnemyConductor) = (DialogRepository.imp, null);
            (string profile, CodeBase.Data.QuestData quests) = (progress.Profile, progress.QuestData);
            progress.Profile = "test-" + System.Guid.NewGuid().ToString("N"); // the closing saves
            // A fresh `QuestData` means the single active quest and empty completed list seen by
            // the asserts can only come from this dialog.
            progress.QuestData = new CodeBase.Data.QuestData();
            // Greed's deal as a stage dialog plays it, under a scenario of its own.
            Repo.Dialogs.AddStageDialogScenario(DialogScenarioId.None, new CodeBase.StaticData.Dialogs.PlaceOfOrigin.PlaceOfOrigin().lines.ToArray());
            StageDialogController dialog = Dialog(DialogScenarioId.None, "Greed");
            // Holding Space skips the speeches; the key is released once the dialog has ended.
            Input.SetKey(KeyCode.Space, true); // the player skips the speeches

            dialog.Play();
            // Asks about the deal first, then refuses it, which plays the closing.
            Choose("deal_1_question");
            Choose("deal_2_no");
            // The save is written on the thread pool, in real time, not in frames.
            Location.RunFramesUntil(() => { System.Threading.Thread.Sleep(1); return AnimationsEnded() && !dialog.IsPlaying(); }, 3000);
            Input.SetKey(KeyCode.Space, false);
            // Keeps this run's quest data, because the player's original quests are restored
            // before the asserts read it.
            CodeBase.Data.QuestData set = progress.QuestData;
            Object.Destroy(dialog.gameObject);
            Repo.Dialogs.ScenarioById.Remove(DialogScenarioId.None);
            (progress.Profile, progress.QuestData) = (profile, quests);

            // Set once, the quest's step is not archived as done by a second closing.
            Assert.Equal(CodeBase.Gameplay.Quests.QuestStepId.DefeatTheFirstHero, Assert.Single(set.ActiveQuests).ActiveStep.Id);
            Assert.Empty(set.CompletedQuests);
            Assert.Equal(typeof(PlayingState), Location.Resolve<GameplayStateMachine>().ActiveStateType);
        }

        [Fact]
        public void AnActorWithoutTheLinesAudioClipGoesOnToItsNextLine()
        {
            _ = Location.Container;
            // Builds a dialog holding just one actor named "radio"; the scenario itself is not
            // played.
            StageDialogController dialog = Dialog(DialogScenarioId.None, "radio");
            DialogActorController actor = dialog.GetComponentInChildren<DialogActorController>();
            // Its inspector's audio source and clips, none of them the one the line names.
            typeof(DialogActorController).GetField("_customClipsAudio", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(actor, actor.gameObject.AddComponent<AudioSource>());
            typeof(DialogActorController).GetField("_audioClips", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(actor, new System.Collections.Generic.List<AudioClip>());
            int finished = 0;

            // No frame runs between these calls and the assert, so both completion callbacks must
            // fire inside `PlayLine` itself to reach a count of 2.
            actor.PlayLine("radio".PlaysAudio("static"), dialog, () => finished++);
            actor.PlayLine("radio".StopsAudio(), dialog, () => finished++);
            Object.Destroy(dialog.gameObject);

            Assert.Equal(2, finished);
        }

        [Fact]
        public void ScenariosKeepTheirLinesValues()
        {
            // `Assert.Single` with a predicate returns the scenario's one matching line and fails
            // when there is none or more than one, so each check also proves the line is unique.
            Gameplay.Dialogs.StageDialogs.DialogLine Line(DialogScenarioId id, System.Func<Gameplay.Dialogs.StageDialogs.DialogLine, bool> which) =>
                Assert.Single(Repo.Dialogs.ScenarioById[id].Lines, x => which(x));

            Assert.False(Line(DialogScenarioId.MidgetShadow, x => x.ActorName == DialogRepository.imp && x.Animation != null).Animation.WaitToEnd);
            // Finds the line by the animation index that `ImpDisagrees` uses.
            Assert.False(Line(DialogScenarioId.ChallengeSewerBossDefeated, x => x.Animation?.Index == DialogRepository.ImpDisagrees().Animation.Index).Animation.WaitToEnd);
            Assert.True(Line(DialogScenarioId.MillMasterOfTheMillBossIntro, x => x.BecomeHostile != null).BecomeHostile.ActivateAfterDefeated);
            Assert.False(Line(DialogScenarioId.MillLibraryHoloTable, x => x.Speech?.LocalizationTerm == "1_sounds").Speech.WaitToEnd);
            Assert.False(Line(DialogScenarioId.ChallengeGoldChest2Floor, x => x.Animation?.Index == 11).Animation.WaitToEnd);
            // The opacity changes of this scenario, in order: the first does not wait for its end,
            // the second does.
            Assert.Equal(new[] { false, true }, Repo.Dialogs.ScenarioById[DialogScenarioId.MillLibraryMasterAndUncle1].Lines.Where(x => x.OpacityChange != null).Select(x => x.OpacityChange.WaitToEnd));
        }

        /// <summary>A stage dialog as a scene holds it: its actors under it and a place for the hero where the hero stands.</summary>
        private static StageDialogController Dialog(DialogScenarioId scenario, params string[] actors) => Dialog<StageDialogController>(scenario, actors);

        /// <summary>
        /// Builds the dialog inactive, with `PlayOnAwake` off, so nothing runs until activation and
        /// playback starts only from a test's call to `Play`. Each name becomes a child actor with
        /// a `SpriteRenderer`, a fresh id and injected dependencies. A single hero position is
        /// placed at the hero's current world position. The dialog is injected last and then
        /// switched on.
        /// </summary>
        internal static T Dialog<T>(DialogScenarioId scenario, params string[] actors) where T : StageDialogController
        {
            var gameObject = new GameObject(scenario.ToString());
            gameObject.SetActive(false);
            gameObject.AddComponent<UniqueId>().GenerateNewId();
            // `With` applies the lambda to the new component and returns it, here setting the
            // scenario and turning off play on awake.
            T dialog = gameObject.AddComponent<T>().With(x => (x.ScenarioId, x.PlayOnAwake) = (scenario, false));
            foreach (string name in actors)
            {
                var actor = new GameObject(name).With(x => x.transform.SetParent(gameObject.transform)).AddComponent<DialogActorController>();
                (actor.ActorName, actor.SpriteRenderer) = (name, actor.gameObject.AddComponent<SpriteRenderer>());
                // Each actor gets a new id of its own.
                actor.Id.GenerateNewId();
                Location.Container.Inject(actor);
            }
            dialog.DialogHeroPositions = new() { new GameObject("Position").AddComponent<View.Controllers.StageDialogs.HeroDialogPosition>().With(x => x.transform.SetParent(gameObject.transform)).With(x => x.transform.position = Location.Hero.WorldPosition) };
            Location.Container.Inject(dialog);
            gameObject.SetActive(true);
            return dialog;
        }

        /// <summary>The animator controllers (engine assets) at the end of their clips: a scene text no longer showing is invisible, the imp is back to idle.</summary>
        private static bool AnimationsEnded()
        {
            foreach (View.SceneText.SceneText text in Object.FindObjectsOfType<View.SceneText.SceneText>())
                if (!text.Animator.GetBool("showing"))
                    text.Animator.Play("invisible");
            foreach (View.Controllers.Imp.ImpConductor imp in Object.FindObjectsOfType<View.Controllers.Imp.ImpConductor>())
                ((Animator)typeof(View.Controllers.Imp.ImpConductor).GetField("_animator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(imp)).Play("Sprites Layer.Idle", 1);
            return true;
        }

        /// <summary>Plays the dialog's frames until the player's lines are shown.</summary>
        private static View.UI.PlayerLines.PlayerLinesDialog ChoicesShown()
        {
            var lines = Location.Resolve<View.UI.PlayerLines.PlayerLinesDialog>();
            // Waits at most 3000 frames, finishing animations on each frame, until the lines
            // dialog is active.
            Location.RunFramesUntil(() => AnimationsEnded() && lines.IsActive, 3000);
            return lines;
        }

        /// <summary>Picks the player's line of the given term.</summary>
        private static void Choose(string term)
        {
            // Matches by the end of the item's term, so the passed term is a suffix; `First`
            // throws if no shown line matches.
            View.UI.PlayerLines.PlayerLineItem item = ChoicesShown().GetComponentsInChildren<View.UI.PlayerLines.PlayerLineItem>().First(x => x.Term?.EndsWith(term) == true);
            // The click action receives the item itself, as it would on a real click.
            item.ClickAction(item);
        }

        [Fact]
        public void MapIsBuiltFromTheRoomsAndDoorsAndOpensInMapState()
        {
            var location = Location.Resolve<LocationContainer>();
            var states = Location.Resolve<GameplayStateMachine>();
            MapView map = Location.Resolve<MapView>();
            // Keeps the location's real rooms, which are put back at the end.
            Room[] rooms = location.Rooms;
            // Two rooms 30 units apart, each with one door.
            location.Rooms = new[] { PlacedRoom(0, out Door door), PlacedRoom(30, out Door exit) };
            // Each door's id maps to the other's in both directions, so the two doors form one
            // connection.
            location.DoorsSchema.DoorExitByGuid[door.UniqueId.Id] = exit.UniqueId.Id;
            location.DoorsSchema.DoorExitByGuid[exit.UniqueId.Id] = door.UniqueId.Id;

            MapBuilder builder = Location.Resolve<MapBuilder>();
            (builder.RoomPref, builder.DoorPref, builder.LinePref, builder.EntrancePref) = (UiPrefab<MapRoom>(), UiPrefab<MapDoor>(), UiPrefab<MapLine>(), UiPrefab<Image>());

            map.BuildMap();
            states.Enter<MapState>();
            // One frame lets the map state finish showing the map.
            Location.RunFrames(1);

            Assert.True(map.gameObject.activeSelf);
            Assert.Equal(2, map.MapArea.GetComponentsInChildren<MapRoom>(true).Length);
            // The doors' connection yields a single line, which stays hidden because neither door
            // has been seen.
            Assert.False(Assert.Single(map.MapArea.GetComponentsInChildren<MapLine>(true)).gameObject.activeSelf); // shown once both doors are seen
            states.Enter<PlayingState>();
            Assert.False(map.gameObject.activeSelf);
            // Removes both door entries from the schema, destroys the placed rooms and restores
            // the original rooms.
            location.DoorsSchema.DoorExitByGuid.Remove(door.UniqueId.Id);
            location.DoorsSchema.DoorExitByGuid.Remove(exit.UniqueId.Id);
            foreach (Room room in location.Rooms)
                Object.Destroy(room.gameObject);
            location.Rooms = rooms;
        }

        [Fact]
        public void PedestalTakesAnAllowedItemAndKeepsItInTheDungeonsProgress()
        {
            ItemIconPrefab();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            var gameObject = new GameObject("Pedestal");
            gameObject.SetActive(false);
            // The pedestal's id is kept because the dungeon progress stores constrained
            // inventories under it.
            string id = gameObject.AddComponent<UniqueId>().With(x => x.GenerateNewId()).Id;
            ConstrainedInventory pedestal = gameObject.AddComponent<ConstrainedInventory>();
            Fill(pedestal, 2);
            // Only small healing potions are allowed on this pedestal.
            pedestal.Prototypes.Add(ItemPrototypeId.HealingPotionSmall);
            Location.Container.Inject(pedestal);
            gameObject.SetActive(true);
            Item potion = Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);

            // Opening the pedestal enters `ConstrainedContainerState`.
            pedestal.Open();
            Assert.Equal(typeof(ConstrainedContainerState), states.ActiveStateType);
            // The potion is put on the cursor first; the view's click with a null argument then
            // places it on the pedestal.
            Selected.Item = potion;
            Location.Resolve<ConstrainedInventoryView>().OnItemClickAction(null);
            states.Enter<PlayingState>();
            // After leaving the container state, collecting progress stores the pedestal's items
            // in the dungeon state under the location name and the pedestal's id.
            Location.Resolve<IProgressService>().CollectProgress();
            Object.Destroy(gameObject);

            Assert.Same(potion, Assert.Single(pedestal.Items));
            DungeonState dungeon = Location.Player.GameData.DungeonData.GetDungeonState(Location.Resolve<LocationContainer>().LocationName);
            Assert.Same(potion, Assert.Single(dungeon.ConstrainedInventories[id].Items));
        }

        [Fact]
        public void PotionChangerImprovesThePotionOfItsContainerAndKeepsTheOtherItemOnce()
        {
            _ = Location.Container;
            var gameObject = new GameObject("PuzzleContainer");
            gameObject.SetActive(false);
            gameObject.AddComponent<UniqueId>().GenerateNewId();
            // The container gets no field fill; its item list is filled directly with a cuff and
            // then a small healing potion.
            ConstrainedInventory container = gameObject.AddComponent<ConstrainedInventory>();
            gameObject.SetActive(true);
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            container.Items.Add(cuff);
            container.Items.Add(Repo.Items.Get(ItemPrototypeId.HealingPotionSmall));

            // `With` wires the changer to this container before `ChangePotion` runs.
            gameObject.AddComponent<CodeBase.Gameplay.Managers.Loot.ItemTransformation.PotionChangerBehaviour>().With(x => x.ItemContainer = container).ChangePotion();
            Object.Destroy(gameObject);

            // Still two items, the cuff at index 0, and the small potion swapped for
            // `PotionOfIncredibleVigor` at index 1.
            Assert.Equal(2, container.Items.Count);
            Assert.Same(cuff, container.Items[0]);
            Assert.Equal((int)ItemPrototypeId.PotionOfIncredibleVigor, container.Items[1].PrototypeId);
        }

        [Theory]
        [InlineData(StatsMain.Strength)]
        [InlineData(StatsMain.Vitality)]
        [InlineData(StatsMain.Agility)]
        [InlineData(StatsMain.Intelligence)]
        public void LevelUpSpendsGoldOnEachPrimaryStat(StatsMain stat)
        {
            _ = Location.Container;
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            var levelUp = Booted.Resolve<LevelUpService>();
            // Enough gold for any single level-up price.
            player.Inventory.Gold = 100000;
            float before = player.MainStats[stat].Base;
            int level = player.Stats.Level;

            // `Reset` returns the service; the price is read before the raise, because that is the
            // amount the raise should cost.
            int price = levelUp.Reset().NextPrice;
            // Raises one stat and applies it, spending the price.
            levelUp.UpStat(stat).Apply();
            float raised = player.MainStats[stat].Base;
            int raisedLevel = player.Stats.Level;
            // Restores the stat and level for the next case; the gold is checked afterwards
            // against 100000 minus the price.
            player.MainStats[stat].Base = before;
            player.Stats.Level = level;

            Assert.Equal(before + 1, raised);
            Assert.Equal(level + 1, raisedLevel);
            Assert.Equal(100000 - price, player.Inventory.Gold);
        }

        [Fact]
        public void TheLevelUpScreenSavesTheGoldLeftAfterThePointsItBought()
        {
            _ = Location.Container;
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            // The level-up controller is built through `InfrastructureTests.Make` and injected
            // from the location's container.
            LevelUpController levelUp = InfrastructureTests.Make<LevelUpController>(container: Location.Container);
            levelUp.gameObject.SetActive(true);
            (int gold, float strength, int level, string profile) = (player.Inventory.Gold, player.MainStats[StatsMain.Strength].Base, player.Stats.Level, player.GameData.Profile);
            player.Inventory.Gold = 100000;
            player.GameData.Profile = "test-" + System.Guid.NewGuid().ToString("N"); // applying saves the game
            // The save folder of the fresh profile; it can only exist once this test's save is
            // written.
            string folder = System.IO.Path.Combine(ReadWriteProgressService.SavesFolder, player.GameData.Profile);
            Location.RunFrames(1); // its Start takes the held gold as the budget

            // One strength point bought leaves `LeftGold` below the 100000 budget.
            levelUp.IncreaseStrength();
            int left = levelUp.LeftGold;
            levelUp.Apply();
            // The save is written on the thread pool, in real time, not in frames: it is read once its file is closed.
            Location.RunFramesUntil(() => { System.Threading.Thread.Sleep(1); return System.IO.Directory.Exists(folder) && System.IO.Directory.GetFiles(folder, "*.dat").Any(Closed); }, 3000);
            // Reads the save back as progress data, so the assert compares against the stored
            // gold, not the live inventory.
            ProgressData saved = InfrastructureTests.Read(player.GameData.Profile);
            Object.Destroy(levelUp.gameObject);
            player.MainStats[StatsMain.Strength].Base = strength;
            player.Stats.Level = level;
            (player.Inventory.Gold, player.GameData.Profile) = (gold, profile);

            Assert.True(left < 100000);
            // The stored gold must equal the gold left after the purchase.
            Assert.Equal(left, saved.InventoryData.Gold);

            // Treats a file as finished when it opens for reading and is not empty; an
            // `IOException`, as when another stream still holds it, means not ready.
            static bool Closed(string path)
            {
                try
                {
                    using System.IO.FileStream file = System.IO.File.OpenRead(path);
                    return file.Length > 0;
                }
                catch (System.IO.IOException)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void TraderSellsItsStockBuysBackAndRestocksOnANewProgressLevel()
        {
            TraderController trader = Trader();
            var inventory = Location.Resolve<Inventory>();
            var states = Location.Resolve<GameplayStateMachine>();
            // Starts with 1000 gold, so every price change below can be checked against it.
            inventory.Gold = 1000;

            trader.ShowTradeWindow();
            Assert.Equal(typeof(TradeState), states.ActiveStateType);
            // The trader's stock must hold exactly one item.
            Item stock = Assert.Single(((ITrader)trader).Items());
            Assert.True(trader.TryBuy(stock));
            Assert.Equal(1000 - stock.Price, inventory.Gold);
            // A small potion priced at 10, with 3 in the stack, of which 2 are sold.
            var potion = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall).With(x => x.Price = 10);
            potion.Quantity = 3;
            trader.Sell(potion, 2);
            // The two sold units pay 5 each, half of the price of 10, so the gold is 1000 minus
            // the stock price plus 10.
            Assert.Equal(1000 - stock.Price + 2 * 5, inventory.Gold);
            // With the bought stock gone, the only item left is the buyback entry of the sold
            // potions.
            Assert.True(Assert.Single(((ITrader)trader).Items()).Buyback);

            // Opening the window at progress level 1 restocks the trader; the level is then set
            // back to 0.
            Location.Player.GameData.TraderProgressData.CurrentProgressLevel = 1;
            trader.ShowTradeWindow();
            Location.Player.GameData.TraderProgressData.CurrentProgressLevel = 0;
            // Escape closes the trade window and returns to `PlayingState`.
            Location.PressKey(KeyCode.Escape);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            Object.Destroy(trader.gameObject);
            // After restocking, the single item is an `UnclesCuff`.
            Assert.Equal((int)ItemPrototypeId.UnclesCuff, Assert.Single(((ITrader)trader).Items()).PrototypeId);
        }

        [Fact]
        public void CtrlClickOnABagItemSellsItWhileTradingAndNotOutside()
        {
            TraderController trader = Trader();
            var inventory = Location.Resolve<Inventory>();
            // Two separate cuffs, each priced at 10, so either one sells for 5.
            Item[] cuffs = { Repo.Items.Get(ItemPrototypeId.UnclesCuff).With(x => x.Price = 10), Repo.Items.Get(ItemPrototypeId.UnclesCuff).With(x => x.Price = 10) };
            // Both cuffs must fit into the generic bag before the clicks are tested.
            Assert.True(inventory.Generic.TryAddItem(cuffs[0], out _) && inventory.Generic.TryAddItem(cuffs[1], out _));
            int gold = inventory.Gold;

            trader.ShowTradeWindow();
            // Control is held for both clicks: the first while trading, the second after the
            // window has closed.
            Input.SetKey(KeyCode.LeftControl, true);
            ItemsTests.ClickInBag(cuffs[0]);
            // The ctrl-click while trading sells the first cuff for 5 and removes it from the bag.
            Assert.Equal(gold + 5, inventory.Gold);
            Assert.DoesNotContain(cuffs[0], inventory.Generic.Items);
            Location.PressKey(KeyCode.Escape);
            ItemsTests.ClickInBag(cuffs[1]);
            Input.SetKey(KeyCode.LeftControl, false);
            // Outside trading, the same click sells nothing: the gold has not moved, and the
            // second cuff is picked up as the selected item.
            Assert.Equal(gold + 5, inventory.Gold);
            Assert.Same(cuffs[1], Selected.Item);
            // Clears the selection for later tests.
            Selected.Item = null;
            Object.Destroy(trader.gameObject);
        }

        /// <summary>A trader on the location's trader config, as the scene holds one.</summary>
        private static TraderController Trader()
        {
            ItemIconPrefab();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var gameObject = new GameObject("Trader");
            // The trader stays inactive until its config and injected dependencies are in place.
            gameObject.SetActive(false);
            gameObject.AddComponent<UniqueId>().GenerateNewId();
            TraderController trader = gameObject.AddComponent<TraderController>();
            // The trader's config is loaded from the "Data/Trade/Trader" resource;
            // `Resources.Load` returns null if no asset of that type exists there.
            trader._traderConfig = Resources.Load<TraderConfig>("Data/Trade/Trader");
            Location.Container.Inject(trader);
            gameObject.SetActive(true);
            return trader;
        }
    }
}
