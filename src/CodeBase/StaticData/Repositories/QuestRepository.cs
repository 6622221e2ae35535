/*
 * Builds an in-memory table of quest definitions once, when the repository is constructed, and
 * then looks them up by quest id. Each quest is registered through Add, which stamps the id on its
 * config and stores it. Its steps are then appended by chained AddStep extension calls, which copy
 * that id onto every step. Because the step list is filled in call order, a quest's steps sit in
 * the list in the order they are written here. After construction, lookups only read the
 * dictionary and nothing removes entries.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Quests;

namespace CodeBase.StaticData.Repositories
{
  public class QuestRepository
  {
    /// <summary>
    /// Keyed by quest id; there is one config per id, since Add assigns through the indexer.
    /// </summary>
    private readonly Dictionary<QuestId, QuestConfig> _questConfigs = new Dictionary<QuestId, QuestConfig>();

    /// <summary>
    /// All quests are built eagerly here, so a new instance is complete before GetById can be
    /// called.
    /// </summary>
    public QuestRepository() =>
      AddQuests();

    /// <summary>
    /// Each helper below registers one quest with its Main flag and ordered steps. Calling a helper
    /// twice would replace that quest's config instead of adding a second one.
    /// </summary>
    private void AddQuests()
    {
      AddUnclesTask();
      AddOldSOldSailorsTask();
      AddChesterTask();
      AddSurvivorTruth();
      AddLiarTask();
      AddLibrariansTask();
      AddRavensTask();
      AddBestStudentsTask();
    }

    private void AddUnclesTask()
    {
      // The only quest here registered with Main set to true.
      Add(QuestId.UnclesTask, new QuestConfig { Main = true })
        .AddStep(QuestStepId.GoToGreedfortCircus, "Go to Circus in Greedfort Harbor", "go_circus1")
        .AddStep(QuestStepId.DealWithBeasts, "Handle beasts in circus zoo", "go_zoo")
        .AddStep(QuestStepId.ReturnToBeastMaster, "Report to the Beast Master", "talk_bm_1")
        .AddStep(QuestStepId.AskTheMagician, "Ask the Magician about last night", "ask_magician")
        .AddStep(QuestStepId.TalkToCompere, "Return to the Beast Master", "talk_comp")
        .AddStep(QuestStepId.GoToCaves, "Leave Greedfort and meet Compere", "go_caves")
        .AddStep(QuestStepId.FindAcrobats, "Find missing acrobats", "go_caves")
        .AddStep(QuestStepId.DeliverMachinePart, "Bring the Part to the Machine", "machine_part")
        .AddStep(QuestStepId.DefeatMorzok, "Defeat Morzok the Short", "defeat_morzok")
        .AddStep(QuestStepId.EscapeCaves, "Escape Halfling Labs", "escape_caves")
        .AddStep(QuestStepId.Wishlist, "Wishlist Greedventory", "wishlist")
        .AddStep(QuestStepId.ReportToBeastMasterAboutSaved, "Report about acrobats", "report_saved_acrobats")
        .AddStep(QuestStepId.InvestigateMagiciansWagon, "Investigate Magician's wagon", "investigate_wagon")
        .AddStep(QuestStepId.StopTheMagician, "Stop the Magician", "stop_magician")
        .AddStep(QuestStepId.EscapeTheUworPrison, "Escape the Uwor Prison", "escape_prison")
        .AddStep(QuestStepId.ChaseKidnappedMandrik, "Save kidnapped Mandrik", "chase_mandrik")
        .AddStep(QuestStepId.DefeatPaperDragon, "Defeat the Paper Dragon", "defeat_paper_dragon")
        .AddStep(QuestStepId.ReportFailToUncle, "Report your failure to Uncle", "return_failed")
        .AddStep(QuestStepId.FindUncle, "Find Uncle", "find_uncle")
        .AddStep(QuestStepId.DefeatStorgz, "Defeat Storgz the Witch Hunter", "defeat_storgz")
        .AddStep(QuestStepId.EscapeStorgz, "Escape Storgz the Witch Hunter", "escape_storgz")
        .AddStep(QuestStepId.ExploreTheMill, "Explore the Old Mill", "explore_mill")
        .AddStep(QuestStepId.DefeatLeechPrince, "Defeat the Leech Prince", "defeat_leech_prince")
        .AddStep(QuestStepId.FindOutWhatHappenedToMiller, "Figure out Uncle and Miller's plan", "find_plan")
        .AddStep(QuestStepId.MendMillersMind, "Mend Miller's Mind", "mend_miller")
        .AddStep(QuestStepId.ChaseTheSolution, "Chase the Solution", "chase_solution")
        .AddStep(QuestStepId.DefeatStorgz2, "Defeat Storgz the Witch Hunter", "defeat_storgz_2")
        .AddStep(QuestStepId.MeetTheStudentInTheTownHall, "Meet Apprentice in the Town Hall", "meet_town_hall")
        .AddStep(QuestStepId.DefeatVerzilla, "Defeat Verzilla the Tormentress", "defeat_verzilla")
        .AddStep(QuestStepId.CompleteTheSolution, "Complete the Solution", "complete_solution")
        .AddStep(QuestStepId.FindTheWayToTheDice, "Find a way into the Dice", "find_way_to_dice")
        .AddStep(QuestStepId.SelectASacrifice, "Select a sacrifice", "select_sacrifice")
        .AddStep(QuestStepId.FindTheWayToTheDice2, "Open the door to the Dice", "find_way_to_dice_2")
        .AddStep(QuestStepId.SelectASacrifice2, "Select the second sacrifice", "select_sacrifice_2")
        .AddStep(QuestStepId.FindTheWayToTheDice3, "Enter the Dice", "find_way_to_dice_3")
        .AddStep(QuestStepId.DefeatTheFirstHero, "Defeat The First Hero", "defeat_first_hero");
    }

    private void AddOldSOldSailorsTask()
    {
      // Side quests pass Main = false explicitly. The pattern is the same: Add runs first, so the
      // id is set before any step copies it.
      Add(QuestId.OldSailorsTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.FindOldSailorsBrother, "Find the Old Sailor's brother", "find_brother")
        .AddStep(QuestStepId.TakeRewardOldSailorsBrother, "Get a reward from the Old Sailor", "get_reward")
        .AddStep(QuestStepId.WhatHappenedWithOldSailorsBrother, "Tell what happened to the Old Sailor", "tell_what_heppened");
    }

    private void AddChesterTask()
    {
      Add(QuestId.ChesterTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.BringHeartToChester, "Bring a heart to Chester", "bring_heart");
    }

    private void AddSurvivorTruth()
    {
      Add(QuestId.SurvivorTruth, new QuestConfig { Main = false })
        .AddStep(QuestStepId.FindOutTheTruthAboutSurvivor, "Inspect the Survivor's hideout", "inspect_lair");
    }

    private void AddLiarTask()
    {
      Add(QuestId.LiarTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.BringDetailToTheLiar, "Bring the detail to the Untransformed", "bring_detail")
        .AddStep(QuestStepId.ExploreSecretRoom, "Explore the Apprentice's secret chamber", "explore_secret_room")
        .AddStep(QuestStepId.RetaliateForBetrayal, "Deal with the Betrayer Untransformed", "deal_betrayer");
    }

    private void AddLibrariansTask()
    {
      Add(QuestId.LibrariansTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.HelpTheLibrarians, "Solve Librarians' dispute", "help_librarians");
    }

    private void AddRavensTask()
    {
      Add(QuestId.RavensTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.HelpTheRavenAndUntransformed, "Perform the Ritual", "help_raven");
    }

    private void AddBestStudentsTask()
    {
      Add(QuestId.BestStudentsTask, new QuestConfig { Main = false })
        .AddStep(QuestStepId.HelpTheBestStudent, "Help the Best Apprentice", "help_apprentice");
    }

    public QuestConfig GetById(QuestId questId)
    {
      if (_questConfigs.TryGetValue(questId, out QuestConfig config))
        return config;

      // An id that no helper registered ends up here, so callers get an exception rather than a
      // missing value.
      throw new KeyNotFoundException($"Quest config not found for {questId}");
    }

    /// <summary>
    /// Order matters: Id is set before the config is returned, because the chained AddStep calls
    /// read questConfig.Id into each step's QuestId. A repeated id overwrites the earlier entry
    /// instead of throwing, unlike Dictionary.Add.
    /// </summary>
    private QuestConfig Add(QuestId id, QuestConfig config)
    {
      config.Id = id;
      _questConfigs[id] = config;
      return config;
    }
  }

  /// <summary>
  /// Extension methods that let quest definitions be written as one fluent chain; each returns the
  /// same config it received.
  /// </summary>
  public static class CleanCodeExtensions
  {
    public static QuestConfig AddStep(this QuestConfig questConfig, QuestStepConfig questStep)
    {
      // Steps is created on first use, so a config that never gets a step keeps whatever Steps
      // value it started with.
      questConfig.Steps ??= new List<QuestStepConfig>();
      questConfig.Steps.Add(questStep);
      return questConfig;
    }

    /// <summary>
    /// Wraps the arguments into a QuestStepConfig: goalInvariant goes to GoalDesignText and goalKey
    /// to GoalTerm, and the quest id is taken from the config at call time. For example, the first
    /// UnclesTask step gets QuestId UnclesTask, Id GoToGreedfortCircus and GoalTerm "go_circus1".
    /// </summary>
    public static QuestConfig AddStep(this QuestConfig questConfig, QuestStepId id, string goalInvariant,
      string goalKey)
    {
      // Delegates to the overload above, which creates the list if needed and appends the step.
      questConfig.AddStep(new QuestStepConfig
      {
        QuestId = questConfig.Id,
        Id = id,
        GoalDesignText = goalInvariant,
        GoalTerm = goalKey
      });

      return questConfig;
    }
  }
}
