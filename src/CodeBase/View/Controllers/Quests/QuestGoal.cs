/*
 * Keeps one Goal line per active quest, keyed by quest id, in step with the quest service and with
 * language changes. Each change refreshes the text of known quests and creates lines for new ones,
 * and completed or declined quests lose their line. The main quest's button expands or collapses
 * the optional lines and shows how many other lines exist.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Common;
using CodeBase.Gameplay.Quests;
using CodeBase.View.Controllers.NailedActorPoints;
using I2.Loc;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.Controllers.Quests
{
  public class QuestGoal : Assets.CodeBase.View.Controllers.ControllerBase
  {
    public Image Background;

    /// <summary>
    /// This fallback prefix is used when the OptionalTerm translation is missing.
    /// </summary>
    public const string Optional = "Optional";
    public const string OptionalTerm = "Quests/Optional";
    private readonly Dictionary<QuestId, Goal> _quests = new Dictionary<QuestId, Goal>();
    public Goal Goal;
    private bool _isOnOptional;
    private IQuestService _questService;

    [Inject, UsedImplicitly]
    private void Construct(IQuestService questService)
    {
      _questService = questService;
      // Completed and Declined share one handler, so a declined quest leaves the list the same way
      // as a finished one.
      _questService.Changed += OnQuestChanged;
      _questService.Completed += OnQuestCompleted;
      _questService.Declined += OnQuestCompleted;
      LocalizationManager.OnLocalizeEvent += OnQuestChanged;
      // Runs at once, so quests already active at injection appear without waiting for a change
      // event.
      OnQuestChanged();
    }

    protected override void OnEnabled()
    {
      base.OnEnabled();
      // Every enable starts collapsed: the optional lines are hidden and the background does not
      // catch clicks.
      ChangeQuestsVisibility(false);
    }

    protected override void OnDestroying()
    {
      _questService.Changed -= OnQuestChanged;
      _questService.Completed -= OnQuestCompleted;
      _questService.Declined -= OnQuestCompleted;
      LocalizationManager.OnLocalizeEvent -= OnQuestChanged;
      base.OnDestroying();
    }

    private void OnQuestChanged()
    {
      List<Quest> activeQuests = _questService.GetAllActiveQuests();
      UpdateQuests(activeQuests);
    }

    private void UpdateQuests(List<Quest> activeQuests)
    {
      foreach (Quest activeQuest in activeQuests)
      {
        // Lines are only added or updated here, and they are removed only in OnQuestCompleted.
        if (_quests.ContainsKey(activeQuest.Id))
        {
          _quests[activeQuest.Id].UpdateGoal(AddOptional(activeQuest) +
                                             QuestStepLocalizedText(activeQuest.ActiveStep));
        }
        else
        {
          Goal newGoal = Instantiate(Goal, transform);
          newGoal.SetGoal(AddOptional(activeQuest) + 
                          QuestStepLocalizedText(activeQuest.ActiveStep), activeQuest.Main);
          _quests.Add(activeQuest.Id, newGoal);

          if (activeQuest.Main)
            newGoal.Button.onClick.AddListener(SwitchQuestsVisibility);
          else
            newGoal.gameObject.SetActive(_isOnOptional);
        }
      }

      UpdateCountQuests();
    }

    private void UpdateCountQuests()
    {
      _quests.Values.FirstOrDefault(x => x.Main)?.With(x =>
      {
        // The count leaves out the main line, so one line gives "[*] " and three lines give "[+2]
        // ".
        x.ButtonText.text = _quests.Count <= 1 ? "[*] " : $"[+{_quests.Count - 1}] ";
      });
    }

    private void SwitchQuestsVisibility()
    {
      // Expands only when there is more than the main line and the list is collapsed; otherwise
      // the press collapses it.
      ChangeQuestsVisibility(_quests.Count > 1 && !_isOnOptional);
    }

    private void ChangeQuestsVisibility(bool show)
    {
      _isOnOptional = show;
      Background.raycastTarget = show;
      foreach (var quest in _quests.Where(x => !x.Value.Main))
      {
        quest.Value.gameObject.SetActive(show);
      }
    }

    private void OnQuestCompleted(QuestId questId)
    {
      if (_quests.ContainsKey(questId))
      {
        if (_quests[questId].Main)
          _quests[questId].Button.onClick.RemoveAllListeners();
        Destroy(_quests[questId].gameObject);
        _quests.Remove(questId);
      }

      UpdateCountQuests();
    }

    private static string AddOptional(Quest activeQuest) =>
      activeQuest.Main ? "" : $"[{LocalizationManager.GetTranslation(OptionalTerm) ?? Optional}] ";

    private static string QuestStepLocalizedText(QuestStep questsStep) => 
      LocalizationManager.GetTranslation(questsStep.GoalTerm) ?? questsStep.GoalFallback;
  }
}
