/*
 * Registers three stage scenarios for the challenge's sewer boss. The defeat scenario records the
 * achievement and a defeated flag in knowledge, and swaps the tied Mandrik for a free one. It then
 * plays the post-fight conversation, completes the survivor quest, takes away any survivor
 * diaries, advances the uncle's task and saves progress. The respawn scenario reads a defeated
 * flag and the intro-seen choice to decide whether the boss spawn comes back. The outro scenario
 * lets the player either wait or start the escape cinematic.
 */
using CodeBase.Data.Knowledge;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using CodeBase.Gameplay.Quests;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.Entitas;
using StaticData.Dialogs.MidgetCaves;
using CodeBase.View.UI.Cinematics;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// The knowledge flag is set near the start and progress is saved as the last step, so the
        /// saved state includes the defeat along with the quest changes made in between.
        /// </summary>
        private static void AddChallengeSewerBossDefeated(DialogRepository repo)
        {
            // Each diary check is a separate condition, so a player holding only one diary loses
            // just that one, and a player holding neither loses nothing.
            var playerHasDiary1 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.SurvivorsDiary1));
            var playerHasDiary2 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.SurvivorsDiary2));

            // Speech steps pass a clip key and, for most lines, an explicit duration in seconds.
            // The ShortSilence steps between them space out the lines.
            repo.AddStageDialogScenario(
                DialogScenarioId.ChallengeSewerBossDefeated,
                DialogRepository.Execute((controller) =>
                    {
                        // Issued as the scenario's first step, ahead of the knowledge flag and all
                        // dialog.
                        CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatPaperDragon);
                    }),
                DialogRepository.Knowledge((knowledgeWrapper) =>
                    {
                        // Sets the defeated flag on the knowledge passed in. The respawn scenario
                        // below checks a PaperDragonDefeated flag to decide whether the boss spawn
                        // returns.
                        knowledgeWrapper.Knowledge.DialogKnowledge.UndefeatableChallenge.PaperDragonDefeated = true;
                    }),


                "mandrik_tied".DeactivatesPermanently(),
                "mandrik".Activates(),
                "bossSpawn".DeactivatesPermanently(),
                DialogRepository.UnscaledSilenceFor(9.0f),
                DialogRepository.HeroMovesTo(1),
                DialogRepository.ShortSilence,
                "mandrik".Says("Thank you! I remember his face now.", "1_ty"),
                DialogRepository.ShortSilence,
                "mandrik".Says("He was one of the contestants, I thought he vanished like others.", "1_lore", seconds: 2.5f),
                DialogRepository.ShortSilence,
                "imp".Says("Oh. That's why he was adamant on getting his revenge on you and... his brother?", "1_revenge"),
                DialogRepository.ShortSilence,
                "mandrik".Says("Eh, probably. He was actually brought here by the First Hero. Quite a long time ago.", "1_problem", seconds: 2.9f),
                DialogRepository.ShortSilence,
                "mandrik".Says("His brother discovered something about First Hero's Imp sudden disappearance.", "1_problem_1", seconds: 2.9f),
                DialogRepository.ShortSilence,
                DialogRepository.SetQuestComplete(QuestId.SurvivorTruth),
                DialogRepository.ImpDisagrees(waitFor: false),
                playerHasDiary1.Then(()=>new[] {"player".LosesItem(ItemPrototypeId.SurvivorsDiary1)}),
                playerHasDiary2.Then(()=>new[] {"player".LosesItem(ItemPrototypeId.SurvivorsDiary2)}),
                "mandrik".Says("So with that being sorted out...", "1_problem_2", seconds: 1.9f),
                DialogRepository.ShortSilence,
                "mandrik".Says("You two are the first ones to pass the Challenge!", "1_pass", seconds: 1.6f),
                DialogRepository.ShortSilence,
                "imp".Says("In the end, it was quite fun.", "1_fun"),
                DialogRepository.ShortSilence,
                "mandrik".Says("Ho-ho! And I have now great ideas how to improve!", "1_improve", seconds: 3.2f),
                DialogRepository.ShortSilence,
                "mandrik".Says("Even the name.", "1_name_1", seconds: 2.9f),
                DialogRepository.ShortSilence,
                "imp".Says("Oh?", "1_question", seconds: 0.7f),
                DialogRepository.ShortSilence,
                "mandrik".Says("New and IMProved Mandrik's Unbeatable Challenge!", "1_name_2", seconds: 2.2f),
                DialogRepository.ShortSilence,
                "imp".Says("Flattered, but you're still lousy at picking names.", "1_laughs", seconds: 2.7f),
                DialogRepository.ShortSilence,
                "mandrik".Says("Oh, shut up.", "1_laughs", seconds: 0.9f),
                DialogRepository.ShortSilence,
                "mandrik".Says("Once you're ready... I'll get you out of here.", "1_end", seconds: 2.2f),
                DialogRepository.ShortSilence,
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.ReportFailToUncle),
                DialogRepository.ProgressSaves
            );
        }


        /// <summary>
        /// Short exit choice: picking "Wait." force-ends the scenario with nothing else done, while
        /// picking "Let's!" plays the escape cinematic.
        /// </summary>
        private static void AddChallengeOutro(DialogRepository repo)
        {
            repo.AddStageDialogScenario(
                Assets.CodeBase.StaticData.EntityIds.DialogScenarioId.ChallengeOutro,
                "mandrik".Says("Let's... get you out of here.", "1_end", seconds: 2.2f),
                DialogRepository.ShortSilence,
                "player".SaysOneOf(
            new PlayerLine[]
            {
                "Wait.".ToPlayerLine("wait", () => new[] { DialogRepository.ForceEnd }),
                "Let's!".ToPlayerLine("lets", () => new[] { DialogRepository.Cinematic(CinematicId.TheEscape) }),
            })
            );
        }

        /// <summary>
        /// Decides on each respawn whether the boss spawn is restored. If the intro was not seen,
        /// the scenario ends at once. If the boss is defeated, the spawn is removed permanently and
        /// the scenario ends. Otherwise the start trigger zone is deactivated and the spawn is
        /// reactivated, so the fight begins again without the zone firing.
        /// </summary>
        private static void AddChallengeSewerBossOnRespawn(DialogRepository repo)
        {
            var bossDefeated = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.PaperDragonDefeated);
            var bossNotDefeated = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.PaperDragonDefeated);
            // Checked first, so without the intro choice no spawn or zone changes happen.
            var paperDragonIntroNotSeen = DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(Choice.PaperDragonIntroSeen));

            repo.AddStageDialogScenario(
            DialogScenarioId.ChallengeSewerBossOnRespawn,
                //end execution if intro was not seen
                paperDragonIntroNotSeen.Then(() => new[] { DialogRepository.ForceEnd }),
                bossDefeated.Then(() => new[] { "bossSpawn".DeactivatesPermanently(), DialogRepository.ForceEnd }),
                //trigger unleashes boss on enter - reset it.
                "paperDragonStartDialogZone".DeactivatesPermanently(),
                bossNotDefeated.Then(() => new[] { "bossSpawn".Activates() })
            );
        }

    }
}
