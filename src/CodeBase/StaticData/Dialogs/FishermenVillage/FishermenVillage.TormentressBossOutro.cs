/*
 * Registers the dialog scenario that plays after the Tormentress boss fight in the Fishermen
 * Village, as one ordered list of steps passed to the repository under
 * FisherTownTormentressBossOutro. Three guarded openings decide how the scene starts: a
 * cinematic-only path that ends with ForceEnd, a first-view path that fades the revived
 * Tormentress in and updates an achievement, and a restart path that shows her at once. A
 * knowledge flag and ProgressSaves come right after these openings, and they are what route a
 * later run to the restart path. The middle of the scene branches on the heart, and each ending
 * records TormentressSaved or TormentressWasntSaved; a later step reads that choice, and the scene
 * closes with the FirstHero exchange and the same cinematic.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        #region Outro

        /// <summary>
        /// Adds exactly one scenario to repo and returns nothing. The DialogLine arrays for each
        /// branch and each player answer are wrapped in lambdas passed to Then and ToPlayerLine, so
        /// a branch's array is built only when its lambda is invoked.
        /// </summary>
        private static void AddTormentressBossOutro(DialogRepository repo)
        {
            // The conditions in this anonymous object are lambdas, so they are evaluated when the
            // scenario reaches the step that uses them, not when this object is built. Inventory
            // and choice changes made earlier in the same run are therefore seen by later checks.
            // PlayerHasNoTormentressesHeart excludes the case where the heart was given to Chester,
            // so at any one moment exactly one of the three heart conditions holds.
            var conditions = new
            {
                PlayerHasNoTormentressesHeart = DialogRepository.Condition(() =>
                    !DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart) &&
                    !DialogRepository.PlayerChoices.Contain(global::CodeBase.Data.Knowledge.Choice.ChesterGivenTormentressHeart)),
                PlayerHasTormentressHeart = DialogRepository.Condition(() =>
                    DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart)),
                TormentressesHeartGivenToChester = DialogRepository.Condition(() =>
                    DialogRepository.PlayerChoices.Contain(global::CodeBase.Data.Knowledge.Choice.ChesterGivenTormentressHeart)),
                TormentressSaved = DialogRepository.Condition(() =>
                    DialogRepository.PlayerChoices.Contain(global::CodeBase.Data.Knowledge.Choice.TormentressSaved)),
                OutroStartedButNotFinished = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.FishermenTown.TormentressOutroStarted),
                OutroNeverSeen = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Dialogs.FishermenTown.TormentressOutroStarted),
                OnlyTormentressOutroCinematicNeeded = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.FishermenTown.OnlyTormentressOutroCinematicNeeded)
            };
            // Step order matters here. TormentressOutroStarted is set only after the three
            // openings have been checked, so on the first run OutroNeverSeen still holds; if the
            // flag were set earlier, the first run would take the restart path instead. Its 0.01
            // opacity change shows the character almost at once, where the first-view path fades
            // in over 8.5. The TormentressSaved check near the end depends on the give-heart
            // answer having added that choice earlier in the same run. The other three endings add
            // TormentressWasntSaved and permanently deactivate TormentressRevived, so only the
            // saved ending turns her toward the apprentice.
            repo.AddStageDialogScenario(FisherTownTormentressBossOutro,
                // Start the Solution explosion cinematic only
                conditions.OnlyTormentressOutroCinematicNeeded.Then(() => new DialogLine[]
                {
                    DialogRepository.BlackoutFor(3),
                    DialogRepository.UnscaledSilenceFor(1.2f),
                    DialogRepository.Cinematic(View.UI.Cinematics.CinematicId.SolutionExplosion),
                    DialogRepository.ForceEnd
                }),
                conditions.OutroNeverSeen.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.Activates("TormentressRevived"),
                    ScenarioExtensions.ChangesOpacity("TormentressRevived", 0, .01f, false),
                    ScenarioExtensions.EntersAnimationState("TormentressRevived", (int)CharacterStateId.TormentressOutro),
                    ScenarioExtensions.ChangesOpacity("TormentressRevived", 1, 8.5f, false),
                    DialogRepository.UnscaledSilenceFor(9),
                    
                    DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatTormentress)),
                    DialogRepository.UnscaledSilenceFor(3),
                }),
                conditions.OutroStartedButNotFinished.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.Activates("TormentressRevived"),
                    ScenarioExtensions.ChangesOpacity("TormentressRevived", 1, .01f, false),
                    ScenarioExtensions.EntersAnimationState("TormentressRevived", (int)CharacterStateId.TormentressOutro),
                }),
                DialogRepository.Knowledge(x =>
                    x.Knowledge.DialogKnowledge.FishermenTown.TormentressOutroStarted = true),
                DialogRepository.ProgressSaves,
                ScenarioExtensions.Says("imp", "Oi, you alive back there?", "1_alive", 1.5f),
                DialogRepository.HeroMovesTo(1),

                DialogRepository.UnskippableSilence,
                ScenarioExtensions.Says("apprenticeWounded", "<wiggle a=0.05 f=1.3>...Yes. But I wish <i>I</i> was dead.</wiggle>",
                    "1_dead", 1.5f),
                DialogRepository.ShortSilence,
                DialogRepository.HeroMovesTo(2),
                DialogRepository.Blackout,

                ScenarioExtensions.GetsCameraFocus("CameraFocusTormentress"),
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.CompleteTheSolution),
                DialogRepository.SetQuestComplete(QuestId.OldSailorsTask),
                DialogRepository.SetQuestComplete(QuestId.ChesterTask),
                ScenarioExtensions.Activates("uncle"),
                ScenarioExtensions.Activates("apprentice"),
                ScenarioExtensions.DeactivatesPermanently("apprenticeWounded"),
                DialogRepository.ShortSilence,
                DialogRepository.HeroMovesBackFor(0.01f),
                ScenarioExtensions.Says("uncle", "Who needs a beating?!", "1_beating", 2f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpSquints(),
                ScenarioExtensions.Says("imp", "Ho-ho... are you sure this size suits you?", "2_size_suits", 2.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("uncle", "If armor fits - it sits!", "2_fits", 1.4f),

                DialogRepository.HeroMovesForwardFor(0.01f),
                ScenarioExtensions.Says("apprentice", "How can you laugh right now, <i>Heroes</i>?!", "2_laugh", 1.3f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "I thought... I thought I could fix at least one thing now.", "3_fix", 2.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "Find her heart and put it back.", "4_find_heart", 1.9f),
                DialogRepository.ShortSilence,

                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Listen, the Brotherhood is literally on our tails.", "3_talk_faster", 2.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Where the hell is the Solution?", "4_where_solution", 1.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "Now she's about to die again... all villagers already are... <shakeall a=0.05>And I couldn't fix anything</shakeall>.",
                    "5_failure", 3.1f),
                DialogRepository.ShortSilence,
                
                DialogRepository.ImpSquints(),
                ScenarioExtensions.Says("imp", "The Solution... please?", "5_give_me", 1.9f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Says("apprentice", "Do whatever you want...", "6_do_whatever", 1.5f),
                
                DialogRepository.ImpInteracts(true),
                ScenarioExtensions.Activates("solution"),

                DialogRepository.UnskippableSilence,
                DialogRepository.UnskippableSilence,
                DialogRepository.ImpSnapsFingers(),
                DialogRepository.UnskippableShortSilence,

                DialogRepository.ImpDisagrees(),
                ScenarioExtensions.Says("imp", "In another circumstances, I'd never tell this...", "6_i_never_tell", 1.7f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpOu(),
                ScenarioExtensions.Says("imp", "But... My name in translation means... \"Loving Heart\".",
                    "7_my_name", 2.4f),
                DialogRepository.ShortSilence,

                DialogRepository.HeroMovesBackFor(0.01f),
                
                ScenarioExtensions.Says("uncle", "<shakeall>What? BWAHA-HA-HA!</shakeall>", "3_haha", 1.5f, false),
                ScenarioExtensions.Says("imp", "Oi! That's NOT funny! Besides, if I remember correctly...", "8_not_funny", 2.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("uncle", "<shakeall a=0.05>Imp...</shakeall>", "4_dont_dare", 0.9f),
                ScenarioExtensions.Says("imp", "Your name...", "9_your_name", 1f),
                ScenarioExtensions.Says("uncle", "Don't you dare...", "5_f_dare", 1.1f),
                ScenarioExtensions.Says("imp", "Is <i>actually</i> Lovingheart!", "10_actually", 1.4f),
                ScenarioExtensions.Says("uncle", "<shakeall a=0.2>IMP!</shakeall>. Ugrh. Yes. Yes it is.", "6_yes_it_is", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("uncle",
                    "All men in our family is called Lovingheart from different languages. It's a tradition, ya eejit!",
                    "7_tradition", 2.5f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Says("apprentice", "I can't... you... no... so simple...", "7_simple", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "A stupid family tradition and an imp...", "8_stupid", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "...So much for the \"Best Student\".", "9_best_student", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "If only I'd find her heart...", "10_if_only", 1.2f),
                DialogRepository.HeroMovesForwardFor(0.01f),

                // ++++ Cases ++++
                // Case1: The player gave away the heart
                conditions.TormentressesHeartGivenToChester.Then(() => ScenarioExtensions.SaysOneOf(
                    "player",
                    ScenarioExtensions.ToPlayerLine("I didn't know she can be helped. I gave it to a chest.",
                        "1_gave_away_heart", () => new DialogLine[]
                        {
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.Says("apprentice", "WHAT?! But you knew... I've told you...", "11_you_knew", 1.2f),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.Says("apprentice", "She could've been saved...",
                                "12_could_save", 1.5f),
                            DialogRepository.Knowledge(x =>
                                x.Choices.FishermanTown.AddUnique(global::CodeBase.Data.Knowledge.Choice.TormentressWasntSaved)),
                            ScenarioExtensions.ChangesOpacity("TormentressRevived", 0, 1, true),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.DeactivatesPermanently("TormentressRevived")
                        })
                    )),

                // Case2: Player hasn't seen the heart
                conditions.PlayerHasNoTormentressesHeart.Then(() => ScenarioExtensions.SaysOneOf(
                    "player",
                    ScenarioExtensions.ToPlayerLine("I'm sorry. I didn't know she can be helped.",
                        "2_not_found_heart", () => new DialogLine[]
                        {
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.Says("apprentice", "Of course... How could've you?..", "13_you_knew", 1.6f),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.Says("apprentice", "I'm so sorry, my love...", "14_so_sorry", 1.2f),
                            DialogRepository.Knowledge(x =>
                                x.Choices.FishermanTown.AddUnique(global::CodeBase.Data.Knowledge.Choice.TormentressWasntSaved)),
                            ScenarioExtensions.ChangesOpacity("TormentressRevived", 0, 1, true),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.DeactivatesPermanently("TormentressRevived")
                        })
                    )),

                // Case3: Player has the heart
                conditions.PlayerHasTormentressHeart.Then(() => ScenarioExtensions.SaysOneOf(
                    "player",
                    ScenarioExtensions.ToPlayerLine("Will this lift up your mood? (Give him a Powerful Heart)",
                        "3_give_heart", () => new DialogLine[]
                        {
                            ScenarioExtensions.Shouts("apprentice", "WHAT?", "15_what", 1f),
                            ScenarioExtensions.Shouts("apprentice", "HOW?.. Just give it to me!", "16_give", 1.5f),
                            DialogRepository.ShortSilence,

                            DialogRepository.UnskippableSilence,
                            ScenarioExtensions.LosesItem("player", ItemPrototypeId.TormentressHeart),
                            DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.AllHearts)),
                            ScenarioExtensions.Activates("tormentressHeart"),
                            DialogRepository.UnskippableSilence,
                            DialogRepository.UnskippableSilence,
                            DialogRepository.UnskippableSilence,

                            ScenarioExtensions.DeactivatesPermanently("tormentressHeart"),
                            DialogRepository.Blackout,
                            ScenarioExtensions.ExitsAnimationState("TormentressRevived", (int)CharacterStateId.TormentressOutro),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.TurnsTo("TormentressRevived", "apprentice"),
                            DialogRepository.ShortSilence,
                            
                            ScenarioExtensions.Says("TormentressRevived", "Ghhhh... Head hurts like after that blasted rum barrel...", "1_hurts", 2.5f),
                            DialogRepository.ShortSilence,
                            
                            ScenarioExtensions.Says("TormentressRevived", "...Wait... Am I?.. Not dead?! <shakeall a=0.5>AGAIN?</shakeall>", "2_not_dead", 2.5f),
                            ScenarioExtensions.Says("apprentice", "It worked... <shakeall a=0.5>IT WORKED!</shakeall>",
                                "17_worked", 1.5f),
                            DialogRepository.ShortSilence,

                            ScenarioExtensions.Says("apprentice", "My love... I deserve all your wrath, but at least now I will die knowing you are alive.", "18_deserve", 3.1f),
                            DialogRepository.ShortSilence,

                            ScenarioExtensions.Says("TormentressRevived",
                                "You're not choking off me that easy. We'll talk about that later.",
                                "3_revived", 2.5f),
                            
                            DialogRepository.Knowledge(x =>
                                x.Choices.FishermanTown.AddUnique(global::CodeBase.Data.Knowledge.Choice.TormentressSaved)),
                            DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.LoveFixed)),
                        }),
                    ScenarioExtensions.ToPlayerLine("I'm sorry, I don't have a heart. (lie)", "4_lie_about_heart",
                        () => new DialogLine[]
                        {
                            DialogRepository.Knowledge(x =>
                                x.Choices.FishermanTown.AddUnique(global::CodeBase.Data.Knowledge.Choice.TormentressWasntSaved)),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.Says("apprentice", "...There's no forgiveness for me, my love. I'm so sorry.",
                                "19_no_forgiveness", 1.9f),
                            ScenarioExtensions.ChangesOpacity("TormentressRevived", 0, 1, true),
                            DialogRepository.ShortSilence,
                            ScenarioExtensions.DeactivatesPermanently("TormentressRevived")
                        })
                    )),
                
                ScenarioExtensions.Activates("FirstHero"),
                ScenarioExtensions.GetsCameraFocus("CameraFocusFirstPlayer"),
                DialogRepository.SilenceFor(2),
                ScenarioExtensions.Says("FirstHero", "So touching.", "1_touching", 1.1f),
                ScenarioExtensions.TurnsTo("uncle", "apprentice"),
                DialogRepository.HeroMovesBackFor(0.01f),
                conditions.TormentressSaved.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.TurnsTo("TormentressRevived", "apprentice")
                }),
                ScenarioExtensions.Says("FirstHero", "And meaningless.", "2_meaningless", 1.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "We are on a doorstep of something far greater than your lives.",
                    "3_greatness", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "Brilliant work on assembling <i>my</i> Solution, Best Student.",
                    "4_solution_student", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "...Just like your Headmaster promised.", "5_promised", 1.6f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Says("imp", "Back off, it's not <i>your</i> Solution",
                    "11_not_yours", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "Oh? And who do we have here? Another Imp?",
                    "6_imp", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "Not many of you are left, are there? A dear friend of your kind serves me well even now.",
                    "7_serves", 2.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "Isn't it amusing to think that every artifact I can use now is all thanks to him?",
                    "8_amusing", 3.1f),
                ScenarioExtensions.Activates("witchHunter"),
                ScenarioExtensions.GetsCameraFocus("CameraFocusFirstPlayerAndWither"),
                ScenarioExtensions.Says("witchHunter", "<wiggle a=0.01 f=1.3>So it's true</wiggle>...", "1_its_true", 1.3f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("witchHunter", "You posh fuckbucket... You betrayed the Brotherhood.", "2_betrayed", 1.7f),
                ScenarioExtensions.TurnsTo("FirstHero", "witchHunter"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "My poor naїve child.", "9_naive", 1.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "The Brotherhood <shakeall a=0.3>IS</shakeall> me.",
                    "10_is_me", 1.9f),
                ScenarioExtensions.Says("witchHunter", "Piss off. And meet your death.",
                    "3_die", 1.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("FirstHero", "\"Death\"?.. Amusing.",
                    "11_amusing", 1.5f, false),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("witchHunter", (int)CharacterAnimationId.Die, false),
                DialogRepository.UnscaledSilenceFor(1.2f),
                DialogRepository.BlackoutFor(3),
                DialogRepository.UnscaledSilenceFor(1.2f),
                DialogRepository.Cinematic(View.UI.Cinematics.CinematicId.SolutionExplosion)
            );
        }

        #endregion
    }
}
