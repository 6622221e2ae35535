/*
 * Keeps quest progress in the saved progress data, with active quests holding their current step
 * and a completed-step history for each quest. SetActiveQuestStep checks the step against the
 * quest config, throwing on an unknown step. It moves an active quest's current step into history
 * before replacing it, or otherwise starts the quest, then plays a goal sound and raises Changed.
 * Completing records the final step and removes the quest, while declining removes it without
 * recording anything. Only SetActiveQuestStep raises Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Repositories;
using Data.Services;
using Sound;

namespace CodeBase.Gameplay.Quests
{
  public class QuestService : IQuestService
  {
    private readonly IProgressService _progressService;
    private readonly ISoundService _sounds;
    public event Action Changed;
    public event Action<QuestId> Completed;
    public event Action<QuestId> Declined;

    public QuestService(IProgressService progressService, ISoundService sounds)
    {
      _progressService = progressService;
      _sounds = sounds;
    }

    public void SetActiveQuestStep(QuestId questId, QuestStepId stepId)
    {
      QuestConfig questConfig = Repo.Quests.GetById(questId);
      QuestStepConfig stepConfig = questConfig.Steps.Find(x => x.Id == stepId);

      if (stepConfig == null) 
        throw new ArgumentException($"Wrong QuestStepId {stepId} for {questId}");

      Quest storedQuest = GetActiveQuest(questId);
      
      if (storedQuest != null)
      {
        // Repeating the current step id still records that step as completed before recreating it.
        AddCompletedStepQuest(storedQuest);
        storedQuest.ActiveStep = new QuestStep(questId, stepConfig);
      }
      else
      {
        AddActiveQuest(questConfig, stepConfig);
      }
      
      _sounds.SoundUI.Play(GeneralSoundClip.ChangedGoal);

      Changed?.Invoke();
    }

    public List<Quest> GetAllActiveQuests()
    {
      // Callers get a new list, so adding or removing items does not change the stored active
      // quests.
      return _progressService.Progress.QuestData.ActiveQuests.ToList();
    }

    public void SetQuestComplete(QuestId questId)
    {
      Quest quest = GetActiveQuest(questId);

      // A quest that is not active is ignored, with no sound and no Completed event.
      if (quest != null)
      {
        AddCompletedStepQuest(quest);
        _progressService.Progress.QuestData.ActiveQuests.Remove(quest);
      }
      else 
        return;
      
      _sounds.SoundUI.Play(GeneralSoundClip.CompletedGoal);
      
      Completed?.Invoke(questId);
    }

    public void SetQuestDecline(QuestId questId)
    {
      Quest quest = GetActiveQuest(questId);

      if (quest != null)
        _progressService.Progress.QuestData.ActiveQuests.Remove(quest);
      else
        return;
      
      Declined?.Invoke(questId);
    }

    private void AddCompletedStepQuest(Quest quest)
    {
      QuestStepByStep completedQuest = GetCompletedQuest(quest.Id);

      // There is one history entry for each quest id, and steps are appended in the order they
      // were finished.
      if (completedQuest != null)
      {
        completedQuest.CompletedStep.Add(quest.ActiveStep);
        return;
      }

      CreateCompletedStepQuest(quest);
    }

    private void CreateCompletedStepQuest(Quest quest)
    {
      _progressService.Progress.QuestData.CompletedQuests.Add(
        new QuestStepByStep(quest.Id, new List<QuestStep> {quest.ActiveStep}));
    }

    private void AddActiveQuest(QuestConfig questConfig, QuestStepConfig stepConfig)
    {
      _progressService.Progress.QuestData.ActiveQuests.Add(new Quest(questConfig, new QuestStep(questConfig.Id, stepConfig)));
    }

    private Quest GetActiveQuest(QuestId questId) =>
      _progressService.Progress.QuestData.ActiveQuests.Find(x => x.Id == questId);

    private QuestStepByStep GetCompletedQuest(QuestId questId) =>
      _progressService.Progress.QuestData.CompletedQuests.Find(x => x.Id == questId);
  }
}
