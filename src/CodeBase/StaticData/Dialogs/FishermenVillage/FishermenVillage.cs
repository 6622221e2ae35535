/*
 * Registers the fishermen village's scripted dialog scenarios with a DialogRepository. AddTo calls
 * one private builder per scenario, and each builder passes a DialogScenarioId and an ordered list
 * of steps to repo.AddStageDialogScenario. The steps are built from ScenarioExtensions helpers
 * (lines, animations, activations, loot), separated by DialogRepository silences. The
 * knight-versus-slime pair shares state through two flags in the player's FishermenTown dialog
 * knowledge. The cutscene sets KnightVSSlimeSeen, the follow-up sets KnightVSSlimeDefeated, and
 * the cutscene's opening conditions read both so that a replay takes a shorter branch.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// The builders below are private, so a scenario is registered only if its builder is
        /// called from this list. Each call just adds to repo and returns nothing.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            AddFisherTownIntroArrival(repo);
            AddFisherTownArrivalBHCorpse(repo);
            AddScaredFisherman(repo);
            AddFisherTownImpCommentsCorpse1(repo);
            AddFisherTownImpCommentsCorpse2(repo);
            AddFisherTownImpCommentsCorpse3(repo);
            AddFisherTownImpCommentsCorpse4(repo);
            AddFisherTownImpCommentsOctopus(repo);
            AddFisherTownImpCommentsBodies(repo);
            AddFisherTownImpCommentsPrisonCarriage(repo);
            AddFisherTownImpCommentsTent(repo);
            AddFisherTownImpCommentsBench(repo);
            AddFisherTownImpMap(repo);
            AddFisherTownImpTownHall(repo);
            AddFisherTownImpComplains(repo);
            // The cutscene and its follow-up form one encounter linked by the KnightVSSlime flags,
            // so a change to either one's flag handling has to be matched in the other.
            AddFisherTownKnightVSSlime(repo);
            AddFisherTownAfterKnightVSSlime(repo);
            AddFisherTownIApprenticeSavesFisherman(repo);
            AddFisherTown2ZombieChill(repo);
            AddFisherTownTrader(repo);
            AddFisherTownMadProphet(repo);
            AddTormentressIntro(repo);
            AddFisherTownTormentressVsWitchHunter(repo);
            AddFisherTownChesterIntro(repo);
            AddTormentressMeetsHero(repo);
            AddFisherTownTormentressShootsRaven(repo);
            AddFisherTownShootingRange(repo);
            AddFisherTownHallEntrance(repo);
            AddFisherTownHallImpSurvivors(repo);
            AddWitchHunterBossIntro(repo);
            AddWitchHunterBossFightOnRespawn(repo);
            AddWitchHunterBossOutro(repo);
            AddTormentressBossIntro(repo);
            AddTormentressBossFightOnRespawn(repo);
            AddTormentressBossOutro(repo);
            AddGhostShipStarted(repo);
        }

        /// <summary>
        /// Opening monologue: three imp lines separated by ShortSilence, then a fourth line
        /// announcing the mill reward. The loot steps follow that line directly, with no silence in
        /// between.
        /// </summary>
        private static void AddFisherTownIntroArrival(DialogRepository repo) {
            // Drops and DropsGold use the same key, masterOfTheMillLoot, so the CandleRing, the
            // RespecStone and the 5000 gold all come from one source. Whatever that key refers to
            // must be renamed in both strings together.
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownIntroArrival,
                ScenarioExtensions.Says("imp", "Damn, this place is even worse than Greedfort!", "intro_1", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "And I thought nothing can smell worse than it.", "intro_2", 1.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Hate to admit it, but i was wrong.", "intro_3", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "I took your award from the old mill", "mill_award", 1.9f),
                ScenarioExtensions.Drops("masterOfTheMillLoot", ItemPrototypeId.CandleRing, ItemPrototypeId.RespecStone),
                ScenarioExtensions.DropsGold("masterOfTheMillLoot", 5000)
            );
        }

        /// <summary>
        /// Meeting with the frightened villager. EntersAnimationState at the start and
        /// ExitsAnimationState near the end bracket the exchange for scaredFisher, so any new line
        /// for that speaker should stay between the two.
        /// </summary>
        private static void AddScaredFisherman(DialogRepository repo) {
            // The trailing false on Says appears only on the two lines that are followed directly
            // by an action instead of a silence. One is the opening scream before the bucket
            // steps; the other is the imp's cut-off question before scaredFisher leaves its
            // animation state. The bucket's sprite animation and the activation of its
            // SelfDeactivate component happen in the same beat.
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownScaredFisher,
                ScenarioExtensions.EntersAnimationState("scaredFisher", 1),
                ScenarioExtensions.Says("scaredFisher", "AH!!!", "intro_1", 1.4f, false),
                ScenarioExtensions.AnimatesSprites("bucket", 0, true),
                ScenarioExtensions.ActivatesComponent<global::View.Components.SelfDeactivate>("bucket"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "You... don't look like THEM.", "intro_2", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Certainly not! Whoever `THEY` are.", "intro_1", 1.8f),
                ScenarioExtensions.Says("imp", "Lively place you've got here. What happened?", "lore_1", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "You don't know?.. Better hide or one of any of those freaks will find you!", "lore_1", 2.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Which freaks? Explain properly and stop shaking already!", "lore_2", 1.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "Okay-okay, just not that loud!", "lore_2", 1.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "We shouldn't have let that damned magus in our village!", "lore_3", 2.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "Ever since he arrived all hell broke loose!", "lore_4", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "Brotherhood is cleansing the place, but there is too much undead!", "lore_5", 2.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "...!", "alert_silence", 1.3f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("scaredFisher", "I think I heard something! Go away! And if you smart enough - hide!", "warning_1", 2.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Wait! What about...", "question_1", 1.7f, false),
                ScenarioExtensions.ExitsAnimationState("scaredFisher"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Dice damn it.", "question_2", 1.7f),
                DialogRepository.ShortSilence
            );
        }

        /// <summary>
        /// Corpse remarks one to four are separate ids, so each is registered on its own. Only this
        /// first one has two lines with a ShortSilence between them; the other three are a single
        /// Says each.
        /// </summary>
        private static void AddFisherTownImpCommentsCorpse1(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsCorpse1,
                ScenarioExtensions.Says("imp", "That’s pleasing to the eye.", "nice", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "What? The fewer of them, the more of us.", "fewer_is_more", 1.7f)
            );
        }

        private static void AddFisherTownImpCommentsCorpse2(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsCorpse2,
                ScenarioExtensions.Says("imp", "Good riddance!", "good_rid", 1.5f)
            );
        }

        private static void AddFisherTownImpCommentsCorpse3(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsCorpse3,
                ScenarioExtensions.Says("imp", "Now that's what I call a proper decoration.", "decoration", 1.7f)
            );
        }

        private static void AddFisherTownImpCommentsCorpse4(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsCorpse4,
                ScenarioExtensions.Says("imp", "Who would do such a thing???", "what_was_that", 1.7f)
            );
        }

        private static void AddFisherTownImpCommentsOctopus(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsOctopus,
                ScenarioExtensions.Says("imp", "This one was well-armed!", "octopus_armed", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Just squidding!", "just_kidding", 1.3f)
            );
        }

        private static void AddFisherTownImpCommentsBodies(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsBodies,
                ScenarioExtensions.Says("imp", "Aw! Looks like we’ve missed a cool party.", "party_is_over", 1.7f)
            );
        }

        private static void AddFisherTownImpCommentsPrisonCarriage(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsPrisonCarriage,
                ScenarioExtensions.Says("imp", "That must have been quite a ride.", "vagon_crash", 1.7f)
            );
        }

        /// <summary>
        /// The punchline is split into its own Says after a ShortSilence. The first line's length
        /// of 2.5f is the largest among the imp's short remarks here, in step with its longer text.
        /// </summary>
        private static void AddFisherTownImpCommentsTent(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsTent,
                ScenarioExtensions.Says("imp", "What a lovely place to pitch a tent! Such sights, such smells…", "lovely_camping_site", 2.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "...thought some lunatic.", "if_u_r_crazy", 1.3f)
            );
        }

        private static void AddFisherTownImpCommentsBench(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpCommentsBench,
                ScenarioExtensions.Says("imp", "No time to chill, lad.", "no_chilling", 1.3f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Or we’ll end up like those guys.", "end_up_dead", 1.5f)
            );
        }
        
        /// <summary>
        /// AddFisherTownImpTownHall continues this complaint and reuses the same two key strings,
        /// 1_memorize and 2_map, with its own lengths (1.2f and 1.5f against 1.7f and 1.4f here).
        /// </summary>
        private static void AddFisherTownImpMap(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpMap,
                ScenarioExtensions.Says("imp", "Memorizing the layout of these streets can seriously give me a headache!", "1_memorize", 1.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Don't you have a map or something?", "2_map", 1.4f)
            );
        }
        
        private static void AddFisherTownImpTownHall(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpTownHall,
                ScenarioExtensions.Says("imp", "Even with a map this is ridiculous!", "1_memorize", 1.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Good thing at least the town hall is seen from any location.", "2_map", 1.5f)
            );
        }

        /// <summary>
        /// The 1f length on the vacation line is the shortest passed to Says in this class.
        /// </summary>
        private static void AddFisherTownImpComplains(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownImpComplains,
                ScenarioExtensions.Says("imp", "Bleh. Bleugh!.. You know, adventures always lead to some diceforsaken places...", "1_bad_places", 1.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "I want a vacation!", "2_vacation", 1f)
            );
        }
        
        private static void AddFisherTownArrivalBHCorpse(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownArrivalBHCorpse,
                ScenarioExtensions.Says("imp", "Suddenly it reeks of hypocrisy in here!..", "joke_1", 1.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Ah, if it isn't the Igneous Sigil Brotherhood.", "joke_2", 1.5f)
            );
        }
        
        /// <summary>
        /// Knight-versus-slime encounter with three paths, chosen by its first two steps. On a
        /// first visit both flags are false: the full fight plays, KnightVSSlimeSeen is set, and
        /// the knight turns hostile before ForceEnd. On a later visit before the defeat, Seen is
        /// true, so knightSpawn is activated and the scenario ends early. After
        /// AddFisherTownAfterKnightVSSlime has set KnightVSSlimeDefeated, knightSpawn is
        /// deactivated permanently instead.
        /// </summary>
        private static void AddFisherTownKnightVSSlime(DialogRepository repo) {
            // The flag is read inside a lambda, so DialogRepository.Player and its knowledge are
            // looked up only when the delegate is invoked, not once when this method runs.
            var defeated = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.FishermenTown.KnightVSSlimeDefeated);
            // Seen is tested after defeated because both flags stay true once set; nothing here
            // resets them. A defeated knight must therefore be caught by the first condition
            // before the Seen branch can activate knightSpawn again.
            var seen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.FishermenTown.KnightVSSlimeSeen);
            // The fight alternates Animates calls with UnskippableSilenceFor gaps of .6, .7, 1.5,
            // .9, 1.1, 1.3, 1 and 1.4, which is 8.5 in total before the slime dies. Changing an
            // animation's length means retuning the gap after it. The camera is focused on
            // focusPoint for the fight and restored before the knight turns to the player. Seen is
            // recorded before BecomesHostile, so it is already set once the knight is hostile.
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownKnightvsSlime,
                defeated.Then(() => new[] { ScenarioExtensions.DeactivatesPermanently("knightSpawn"), DialogRepository.ForceEnd }),
                seen.Then(() => new[] { ScenarioExtensions.Activates("knightSpawn"), DialogRepository.ForceEnd }),
                ScenarioExtensions.GetsCameraFocus("focusPoint"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("knight", 1),
                DialogRepository.UnskippableSilenceFor(.6f),
                ScenarioExtensions.Animates("slime", 2),
                DialogRepository.UnskippableSilenceFor(.7f),
                ScenarioExtensions.Animates("slime", 2),
                DialogRepository.UnskippableSilenceFor(1.5f),
                ScenarioExtensions.Animates("slime", 1),
                DialogRepository.UnskippableSilenceFor(.9f),
                ScenarioExtensions.Animates("knight", 3),
                DialogRepository.UnskippableSilenceFor(1.1f),
                ScenarioExtensions.Animates("knight", 3),
                DialogRepository.UnskippableSilenceFor(1.3f),
                ScenarioExtensions.Animates("knight", 2),
                DialogRepository.UnskippableSilenceFor(1),
                ScenarioExtensions.Animates("slime", 3),
                DialogRepository.UnskippableSilenceFor(1.4f),
                ScenarioExtensions.Dies("slime", true),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("knight", "That's it, to hell, you rotten magic spawn", "spawn", 1.9f),
                DialogRepository.ShortSilence,
                DialogRepository.RestoreCamera,
                ScenarioExtensions.Turns("knight", DialogRepository.ToPlayer),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("knight", "Who are you? Drop your weapon and freeze!", "die", 1.9f),
                DialogRepository.ShortSilence,
                DialogRepository.Knowledge(x => x.Dialogs.FishermenTown.KnightVSSlimeSeen = true),
                ScenarioExtensions.BecomesHostile("knight", true),
                DialogRepository.ForceEnd
            );
        }
        
        /// <summary>
        /// Follow-up to the knight encounter. It deactivates dialogZone and knightSpawn permanently
        /// and sets KnightVSSlimeDefeated before the imp speaks. As a result, any later run of the
        /// cutscene takes its first, permanent-deactivation branch.
        /// </summary>
        private static void AddFisherTownAfterKnightVSSlime(DialogRepository repo) {
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownAfterKnightvsSlime,
                ScenarioExtensions.DeactivatesPermanently("dialogZone"),
                ScenarioExtensions.DeactivatesPermanently("knightSpawn"),
                DialogRepository.Knowledge(x => x.Dialogs.FishermenTown.KnightVSSlimeDefeated = true),
                ScenarioExtensions.Says("imp", "Don't want to meet couple of these at the same time, do you?", "question", 2f),
                DialogRepository.ShortSilence
            );
        }
    }
}
