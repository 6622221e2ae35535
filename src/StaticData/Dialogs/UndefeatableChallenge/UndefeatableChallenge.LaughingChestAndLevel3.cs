/*
 * Registers seven stage dialog scenarios for the challenge, one per static method. Each method
 * passes a DialogScenarioId and an ordered list of steps to the DialogRepository it is given. The
 * steps are built from ScenarioExtensions and the statically imported helpers: speech lines,
 * animations chosen by index, camera focus, moves, gold drops, silences, deactivations and
 * arbitrary actions. The methods keep no state of their own and touch only the repo argument. The
 * methods have default private access, so only other parts of the partial UndefeatableChallenge
 * class can call them. The laughing chest sequence is long and scripted to fractions of a second,
 * while the level 3 scenarios are short exchanges between the imp, mandrik and props.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Gameplay.Bosses.Challenge.PaperDragon.Behaviours;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using UnityEngine;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// Builds the laughing chest cutscene from one long step list. Across nine DropsGold calls
        /// it drops 8 × 50 + 100 = 500 gold, spaced by silences of 0.1 to 1 second between taunts.
        /// This is the only scenario in this part that ends with ForceEnd.
        /// </summary>
        static void AddLaughingChestCoinByCoin(DialogRepository repo)
        {
            // The chest and the camera target are addressed by the string ids "laughingChest",
            // "focusPoint" and "lootPoint". The scene must contain objects under those ids for the
            // steps to find them. Nearly every Animates call here passes false as its third
            // argument (named waitToEnd where written out), so the listed silences set the pacing
            // rather than the animation lengths. The two lootPoint moves use mirrored vectors (-2,
            // 0) and (2, 0). The chest turns FromPlayer before the first gold bursts and ToPlayer
            // again before the next. Near the end, the chest makes three identical (-1.8, 0)
            // moves, each followed by animation 15 started without waiting. After that, a single
            // UnskippableSilenceFor pause precedes the chest being permanently deactivated. The
            // step on "bombs" then calls GetComponentInChildren<SlimeBombSpawner>().Spawn(). Unity
            // returns null when neither that object nor its children carry the component, so a
            // SlimeBombSpawner must exist under "bombs".
            repo.AddStageDialogScenario(
                DialogScenarioId.ChallengeLaughingChestCoin,
                // Main part start
                    ScenarioExtensions.Animates("laughingChest", 1, false),
                    ScenarioExtensions.GetsCameraFocus("focusPoint"),
                    HeroMovesTo(1, true),
                    ShortSilence,
                    ScenarioExtensions.Animates("laughingChest", 13, false),
                    ScenarioExtensions.Says("laughingChest", "Why such a long face, eh, tin-head?", "poor_hero", 1.8f, false, sound: SoundType.Custom1),
                    SilenceFor(3.5f),
                    ScenarioExtensions.Says("laughingChest", "Don't you want some goldaahh-hhah?", "want_gold", 1.5f, false, sound: SoundType.Custom1),
                    SilenceFor(0.6f),
                    ScenarioExtensions.Animates("laughingChest", 10, false),
                    SilenceFor(1.3f),
                    ScenarioExtensions.Animates("laughingChest", 2, false),
                    SilenceFor(1f),
                    ScenarioExtensions.Animates("laughingChest", 2, false),
                    SilenceFor(1f),
                    ScenarioExtensions.Animates("laughingChest", 7, false),
                    SilenceFor(0.3f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    SilenceFor(0.4f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),

                    SilenceFor(0.5f),
                    ScenarioExtensions.Moves("lootPoint", new Vector3(-2, 0), 0.1f, 0.4f, LeanTweenType.linear, false),
                    ScenarioExtensions.Animates("laughingChest", 2, false),
                    SilenceFor(0.4f),
                    ScenarioExtensions.Turns("laughingChest", FromPlayer),
                    SilenceFor(1),
                    ScenarioExtensions.Animates("laughingChest", 8, false),
                    SilenceFor(0.3f),
                    ScenarioExtensions.Says("laughingChest", "You, Heroes, lo-o-ove gold!", "laugh_0", 1.5f, false, sound: SoundType.Anger),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    SilenceFor(0.3f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    SilenceFor(0.2f),
                    ScenarioExtensions.Says("laughingChest", "Ahhaha-ha-h!", "laugh_1", 0.4f, false, sound: SoundType.Laugh),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    SilenceFor(0.1f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    SilenceFor(1),

                    SilenceFor(0.3f),
                    ScenarioExtensions.Animates("laughingChest", 2, false),
                    SilenceFor(0.4f),
                    ScenarioExtensions.Turns("laughingChest", ToPlayer),
                    SilenceFor(1f),
                    ScenarioExtensions.Moves("lootPoint", new Vector3(2, 0), 0.1f, 0.4f, LeanTweenType.linear, false),
                    ScenarioExtensions.Animates("laughingChest", 9, false),
                    ScenarioExtensions.Says("laughingChest", "So get some!", "laugh_2", 0.3f, false, sound: SoundType.Laugh),
                    SilenceFor(0.5f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    ScenarioExtensions.Says("laughingChest", "Blrgh-blaaah-ha-hah!", "laugh_3", 0.2f, false, sound: SoundType.Anger),
                    SilenceFor(0.2f),
                    ScenarioExtensions.DropsGold("laughingChest", 50),
                    ScenarioExtensions.Says("laughingChest", "Ahhaha-ha-ha-blrgh-haah-gaaahh!", "laugh_4", 0.5f, false, sound: SoundType.Anger),
                    SilenceFor(0.2f),
                    ScenarioExtensions.DropsGold("laughingChest", 100),
                    SilenceFor(0.5f),

                    ScenarioExtensions.Animates("laughingChest", 10, false),
                    ScenarioExtensions.Says("laughingChest", "Bwaha-ha-blrgh-bl-bl-hah!", "long_laughter", 1.2f, sound: SoundType.Laugh),
                    SilenceFor(0.3f),
                    ScenarioExtensions.Moves("laughingChest", new Vector3(-1.8f, 0), 0.1f, 0.4f, LeanTweenType.linear, false),
                    ScenarioExtensions.Animates("laughingChest", animationIndex: 15, waitToEnd: false),
                    SilenceFor(1.2f),
                    ScenarioExtensions.Animates("laughingChest", 3, false),
                    SilenceFor(0.2f),
                    ScenarioExtensions.Says("laughingChest", "Heh.", "short_laughter", 0.5f, sound: SoundType.Custom1),
                    ScenarioExtensions.Animates("laughingChest", 1, false),
                    SilenceFor(0.4f),
                    ScenarioExtensions.Moves("laughingChest", new Vector3(-1.8f, 0), 0.1f, 0.4f, LeanTweenType.linear, false),
                    ScenarioExtensions.Animates("laughingChest", animationIndex: 15, waitToEnd: false),
                    SilenceFor(1f),
                    ScenarioExtensions.Moves("laughingChest", new Vector3(-1.8f, 0), 0.1f, 0.4f, LeanTweenType.linear, false),
                    ScenarioExtensions.Animates("laughingChest", animationIndex: 15, waitToEnd: false),

                    UnskippableSilenceFor(1.0f),

                    ScenarioExtensions.Animates("laughingChest", animationIndex: 1, waitToEnd: false),
                    ScenarioExtensions.DeactivatesPermanently("laughingChest"),
                    ScenarioExtensions.Executes("bombs", x => x.GetComponentInChildren<SlimeBombSpawner>().Spawn()),

                    ForceEnd);
            // Main part end
        }

        /// <summary>
        /// Registers the level 3 entrance scenario: a single imp line keyed "preparation_room".
        /// </summary>
        static void AddChallenge3LvlEntrance(DialogRepository repo)
        {
            // ReleaseHeroMovement is listed ahead of the speech rather than after it.
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlEntrance,
                // Main part start
                    ReleaseHeroMovement,
                    ScenarioExtensions.Says("imp", "He's insufferable incompetent moron.", "preparation_room", 1.5f, sound: SoundType.Default)
                );
        }

        /// <summary>
        /// Registers two sign readings for level 3 decor. The "tablet" object speaks first, and
        /// "scribble" speaks 0.2 seconds later.
        /// </summary>
        static void AddChallenge3LvlDecorEntrance(DialogRepository repo)
        {
            // Both Says calls pass 2.5f and false after the key. Each speaker id doubles as its
            // line key.
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlDecorEntrance,
                // Main part start
                    ScenarioExtensions.Says("tablet", "Stage Two.", "tablet", 2.5f, false, sound: SoundType.Default),
                    SilenceFor(0.2f),
                    ScenarioExtensions.Says("scribble", "Death to Mandrik", "scribble", 2.5f, false, sound: SoundType.Default)
                );
        }

        /// <summary>
        /// Registers the level 3 first-traps scene. The camera is focused on mandrik for his two
        /// lines, then restored before the imp answers.
        /// </summary>
        static void AddChallenge3LvlFirstTraps(DialogRepository repo)
        {
            // RestoreCamera sits between mandrik's last line and the imp's reply, so only
            // mandrik's part is played under the focused camera. Mandrik uses SoundType.Custom1
            // and the imp uses SoundType.Default.
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlFirstTraps,
                // Main part start
                    ScenarioExtensions.Animates("mandrik", 1, false),
                    ScenarioExtensions.GetsCameraFocus("mandrik"),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "Thanks to your recklessness and defiance...", "changed", 1.9f, sound: SoundType.Custom1),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "now even I don't know what's up ahead.", "unknown_future", 2.1f, sound: SoundType.Custom1),
                    RestoreCamera,
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "So it sounds promising then.", "preparation_room", 1.5f, sound: SoundType.Default)
            );
        }

        /// <summary>
        /// Registers the follow-up once the first traps are solved: an alternating mandrik/imp
        /// exchange that ends with mandrik removed.
        /// </summary>
        static void AddChallenge3LvlFirstTrapsSolved(DialogRepository repo)
        {
            // Mandrik's anger line ("Unbelievable!", SoundType.Anger) is followed by animation 9
            // started without waiting. Two ShortSilence steps and the imp's closing line then run
            // before DeactivatesPermanently, giving the animation that time before mandrik is
            // taken away. The deactivation comes last, so every earlier step still addresses an
            // active "mandrik".
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlFirstTrapsSolved,
                // Main part start
                    ScenarioExtensions.Animates("mandrik", 1, false),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "You've changed only the wrapping.", "appearance", 1.5f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "While the nature of challenges remains the same!", "but_same", 2.1f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "That's the whole point!", "thats_the_point", 1.2f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "Even with bare minimum I made it exciting!", "skills_matter", 1.9f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "Unbelievable!", "unbelievable", 0.5f, sound: SoundType.Anger),
                    ScenarioExtensions.Animates("mandrik", animationIndex: 9, waitToEnd: false),
                    ShortSilence,
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "At lest he admitted I WAS reasonable there.", "pun_1", 2.5f, sound: SoundType.Default),

                    ScenarioExtensions.DeactivatesPermanently("mandrik")
                ); 
        }

        /// <summary>
        /// Registers the second-traps exchange, which repeats the pattern of the solved-traps
        /// scene. Lines alternate between the imp and mandrik, then an angry mandrik line,
        /// animation 9, and permanent deactivation.
        /// </summary>
        static void AddChallenge3LvlSecondTraps(DialogRepository repo)
        {
            // The imp and mandrik lines here reuse the keys "treatment_1" and "treatment_2" in
            // pairs. SilenceFor(2) is the only gap between starting animation 9 without waiting
            // and deactivating mandrik.
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlSecondTraps,
                // Main part start
                    ScenarioExtensions.Animates("mandrik", 1, false),
                    ScenarioExtensions.Says("imp", "What's up with the silent treatment?", "treatment_1", 1.7f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "I do exactly like an observer does — I observe.", "treatment_1", 2.4f, sound: SoundType.Custom1),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "So it's not connected with me outperforming you?", "treatment_2", 2.8f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrik", "Nyeeegh!", "treatment_2", 0.7f, sound: SoundType.Anger),
                    ScenarioExtensions.Animates("mandrik", animationIndex: 9, waitToEnd: false),
                    SilenceFor(2),
                    ScenarioExtensions.DeactivatesPermanently("mandrik")
                );
        }

        /// <summary>
        /// Registers the level 3 second-preparations talk. The speaker is "mandrikSpeaker" rather
        /// than "mandrik", and the imp replies last.
        /// </summary>
        static void AddChallenge3LvlSecondPreparations(DialogRepository repo)
        {
            // The mandrikSpeaker lines embed <wiggle a=0.1 f=8> tags inside the text string, so
            // whatever displays the text receives the tags as part of the line. As in the level 3
            // entrance scenario, ReleaseHeroMovement comes before any speech.
            repo.AddStageDialogScenario(
                DialogScenarioId.Challenge3LvlSecondPreparations,
                // Main part start
                    ReleaseHeroMovement,
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>Huh, next room is almost same I've left it.</wiggle>", "almost_same", 1.5f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("mandrikSpeaker", "<wiggle a=0.1 f=8>This one WILL test your skills!</wiggle>", "entertained_yet", 1.9f, sound: SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "Amuse me.", "amuse_me", 1.2f, sound: SoundType.Default)
                );
        }
    }
}
