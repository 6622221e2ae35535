/*
 * Holds the public entry point of the UndefeatableChallenge partial class and the intro scenario.
 * AddTo calls one private Add method per scenario. Each of those builds an ordered DialogLine
 * array and registers it with DialogRepository.AddStageDialogScenario under a DialogScenarioId.
 * The scenario definitions are spread over the class's other files by room. The intro adds a
 * three-way player choice, sets a quest step through QuestId from the quests namespace, and drops
 * the starting loot and gold.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Quests;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// Fills repo with the challenge's scenarios in a single call. The calls are grouped by
        /// area: the intro and welcome, then the levels and their side scenes, the sewer, and
        /// finally the outro.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            AddChallengeIntro(repo);
            AddChallengeWelcome(repo);
            AddChallengeToilet(repo);
            AddChallengeToilet2(repo);
            
            AddChallenge1LvlFirstTrap(repo);
            AddChallenge1LvlSecondTrap(repo);
            AddChallenge1LvlMonsters(repo);
            AddChallenge1LvlMonstersMiddle(repo);
            AddChallenge1LvlMonstersSolved(repo);
            AddChallenge1LvlExit(repo);
            AddChallenge1LvlGrate(repo);
            
            // The two first-level mid scenarios are registered as their own group after the rest
            // of the first level, not next to their entry scenarios.
            AddChallenge1LvlFirstTrapMid(repo);
            AddChallenge1LvlSecondTrapMid(repo);
            
            AddChallenge2LvlDecorStart(repo);
            AddChallenge2LvlDoor(repo);
            AddChallenge2FloorBreak(repo);
            
            AddChallengeUnderLvlEntrance(repo);
            AddChallengeUnderLvlHalf(repo);
            AddChallengeUnderLvlMonster(repo);
            AddChallengeUnderLvlArtifact(repo);
            AddChallengeUnderLvlArtifactPickup(repo);

            AddChallenge2LvlJammedDoor(repo);
            AddChallenge2LvlJammedDoorRoomStart(repo);
            AddChallenge2LvlJammedDoorRoomMid(repo);
            AddChallenge2LvlTrapsActivate(repo);
            AddChallenge2LvlMidTraps(repo);
            
            AddChallenge2LvlPreparations(repo);
            AddChallenge2LvlTwinBossIntro(repo);
            AddChallenge2LvlTwinBossOutro(repo);
            AddChallenge2LvlTwinBossOnRespawn(repo);
            
            AddChallenge3LvlEntrance(repo);
            AddChallenge3LvlDecorEntrance(repo);
            AddChallenge3LvlFirstTraps(repo);
            AddChallenge3LvlFirstTrapsSolved(repo);
            AddChallenge3LvlSecondTraps(repo);
            AddChallenge3LvlSecondPreparations(repo);
            
            AddChallenge3LvlSpiderBossIntro(repo);
            AddChallenge3LvlSpiderBossOutro(repo);
            AddChallenge3LvlSpiderBossOnRespawn(repo);
            
            AddChallenge3LvlExit(repo);
            AddLaughingChestCoinByCoin(repo);
            
            AddChallengeSurvivorCries1(repo);
            AddChallengeSurvivorCries2(repo);
            AddChallengeSurvivorCries3(repo);
            AddChallengeDiary1(repo);
            AddChallengeDiary2(repo);
            AddChallengeGooman(repo);
            AddChallengePoster(repo);
            AddChallengeBoots(repo);
            AddChallengeCloak(repo);
            
            
            AddChallenge4LvlEntrance(repo);
            AddChallenge4LvlDecorEntrance(repo);
            AddChallenge4LvlFirstTraps(repo);
            AddChallenge4LvlFirstTrapsHideMandric(repo);
            AddChallenge4LvlSecondTraps(repo);
            AddChallenge4LvlSecondTrapsOnRespawn(repo);
            AddChallenge4LvlSecondTrapsSolved(repo);
            AddChallenge4LvlPreparations(repo);
            
            AddChallenge4LvlMandrikKidnapping(repo);
            
            AddChallengeSewerChase(repo);
            AddChallengeSewerBossFight(repo);
            AddChallengeSewerBossDefeated(repo);
            AddChallengeSewerBossOnRespawn(repo);
            
            AddChallengeOutro(repo);
        }

        /// <summary>
        /// Opens with an explicit SilenceFor(4.5f) before the imp's first line. The player then
        /// picks one of three lines through SaysOneOf. Each ToPlayerLine pairs the line's text and
        /// key with a lambda that returns the imp's follow-up lines for that choice. The outer
        /// array then continues with the Uwor Prison line, which is shared by all three branches.
        /// </summary>
        private static void AddChallengeIntro(DialogRepository repo)
        {
            // The darkness object is permanently deactivated before SetQuestStep moves UnclesTask
            // to EscapeTheUworPrison. After the imp's line about the circus award, MagicGloves,
            // ApprenticeLivery, RingResolvePotion and 1500 gold are dropped at magicianLoot.
            repo.AddStageDialogScenario(DialogScenarioId.ChallengeIntro, new DialogLine[] 
            {
                DialogRepository.SilenceFor(4.5f),
                ScenarioExtensions.Says("imp", "...a GIANT SEA MONSTER?", "start_1", 1.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "...Oh.", "start_2", 1.1f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.SaysOneOf("player",
                    ScenarioExtensions.ToPlayerLine("Wha~? What happened? Where are we?", "1_lore", () => new DialogLine[]
                    {
                        DialogRepository.ShortSilence,
                        ScenarioExtensions.Says("imp", "Well...", "1_lore_1", 1.5f),
                        DialogRepository.ShortSilence,
                        ScenarioExtensions.Says("imp", "One might say...", "1_lore_2", 1.5f),
                        DialogRepository.ShortSilence,
                        ScenarioExtensions.Says("imp", "A fast travel.", "1_lore_3", 1.8f),
                    }),
                    ScenarioExtensions.ToPlayerLine("If it wasn't for you, we wouldn't end up in here in the first place.", "1_confl", () => new DialogLine[]
                    {
                        ScenarioExtensions.Says("imp", "Boo-hoo!", "1_confl_1", 0.8f),
                        DialogRepository.ShortSilence,
                        ScenarioExtensions.Says("imp", "If it wasn't for me, you'd wound up dead in a ditch a long time ago.", "1_confl_2", 1.8f),
                    }),
                    ScenarioExtensions.ToPlayerLine("That's enough for me to know I want get out of here as fast as possible.", "1_skip", () => new DialogLine[]
                    {
                        ScenarioExtensions.Says("imp", "Well, my friend...", "1_skip_1", 1.2f),
                        DialogRepository.ShortSilence,
                        ScenarioExtensions.Says("imp", "Leaving it won't be neither fast, nor easy.", "1_skip_2", 1.8f),
                    })),

                ScenarioExtensions.Says("imp", "...Does Uwor Prison ring <i>any</i> bell for you?", "uwor_prison", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.DeactivatesPermanently("darkness"),
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.EscapeTheUworPrison),

                ScenarioExtensions.Says("imp", "I took your award from the circus", "magician_award", 1.9f),
                ScenarioExtensions.Drops("magicianLoot", ItemPrototypeId.MagicGloves, ItemPrototypeId.ApprenticeLivery, ItemPrototypeId.RingResolvePotion),
                ScenarioExtensions.DropsGold("magicianLoot", 1500),
            });
        }
    }
}
