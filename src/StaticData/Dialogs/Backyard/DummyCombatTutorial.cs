using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using static CodeBase.Settings.LanguageSettings;

namespace StaticData.Dialogs.Backyard
{
  /// <summary>
  /// Tip lines of the combat tutorial on the dummy. Each line shows how many actions of a kind are
  /// still needed; the count goes in as the speech parameter.
  /// </summary>
  public class DummyCombatTutorial
  {
    public static void AddTo(DialogRepository repo)
    {
      // The tutorial plays its counters line by line through the Text lines below. The scenarios
      // that its systems ask the tutorial dialog for are missing from the source; each is a blank
      // placeholder line.
      foreach (DialogScenarioId id in new[] { DialogScenarioId.CombatBlockTutorial, DialogScenarioId.CombatParryTutorial,
                 DialogScenarioId.CombatRiposteTutorial, DialogScenarioId.CombatTutorial7, DialogScenarioId.CombatTutorial9,
                 DialogScenarioId.MorphDummyInSmall, DialogScenarioId.AfterDodgeTutorial })
        repo.AddStageDialogScenario(id, DialogRepository.LocEmpty);
    }

    public static DialogLine FastStrikesTextLine(int count, TutorialTipsLanguage language) =>
      TipLine(language == TutorialTipsLanguage.Ru ? "Быстрых ударов осталось: {0}" : "Fast strikes left: {0}", "fast_strikes_left", count);

    public static DialogLine StrongStrikesTextLine(int count, TutorialTipsLanguage language) =>
      TipLine(language == TutorialTipsLanguage.Ru ? "Сильных ударов осталось: {0}" : "Strong strikes left: {0}", "strong_strikes_left", count);

    public static DialogLine ProjectileBlocksTextLine(int count, TutorialTipsLanguage language) =>
      TipLine(language == TutorialTipsLanguage.Ru ? "Блоков снарядов осталось: {0}" : "Projectile blocks left: {0}", "projectile_blocks_left", count);

    public static DialogLine HealsTextLine(int count, TutorialTipsLanguage language) =>
      TipLine(language == TutorialTipsLanguage.Ru ? "Лечений осталось: {0}" : "Heals left: {0}", "heals_left", count);

    private static DialogLine TipLine(string text, string term, int count) =>
      DialogRepository.imp.Says(text, term, count, Color.white);
  }
}
