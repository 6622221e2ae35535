/*
 * Advances the tutorial after strong strikes. Each time StrongStrikesMade is added or replaced, it
 * publishes how many strikes are still needed. Once two have landed it removes the counter, sets
 * the stacking-bleed flag on the progress entity and queues the CombatParryTutorial scenario.
 * CountStrongStrikesSystem supplies the increments.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Settings;
using StaticData.Dialogs.Backyard;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateEnchantedStrikeTutorialSystem : TutorialCountSystem
    {
        private const int Limit = 2;

        public ActivateEnchantedStrikeTutorialSystem(TutorialContext tutorial, ISettings settings) : base(
            tutorial, settings)
        {
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.StrongStrikesMade;

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.StrongStrikesMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in Counters.GetEntities(Buffer))
            {
                // With Limit 2, a counter just added at 0 shows 2 and one strike shows 1. The
                // second strike gives 0 and ends the step.
                var count = Limit - progress.StrongStrikesMade;
                if (count > 0)
                {
                    PublishCountToDialog(DummyCombatTutorial.StrongStrikesTextLine(count, Language.SelectedTutorialTipsLanguage));
                }
                else
                {
                    // Removing the counter takes the entity out of the strong-strike groups, so
                    // later hits are no longer counted.
                    progress
                       .RemoveStrongStrikesMade()
                       .isStackingBleed = true;

                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.CombatParryTutorial);
                }
            }
        }
    }
}
