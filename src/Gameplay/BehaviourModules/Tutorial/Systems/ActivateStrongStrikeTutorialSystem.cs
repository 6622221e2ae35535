/*
 * Counts down the fast-strike step. When FastStrikesMade is added or replaced, it shows how many
 * fast strikes remain. After four strikes it replaces that counter with StrongStrikesMade at 0 and
 * queues the CombatBlockTutorial scenario. CountFastStrikesSystem raises the counter.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Settings;
using StaticData.Dialogs.Backyard;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateStrongStrikeTutorialSystem : TutorialCountSystem
    {
        private const int Limit = 4;

        public ActivateStrongStrikeTutorialSystem(TutorialContext tutorial, ISettings settings) : base(tutorial,
            settings)
        {
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.AllOf(
                TutorialMatcher.TutorialProgress,
                TutorialMatcher.FastStrikesMade);

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.FastStrikesMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in Counters.GetEntities(Buffer))
            {
                // With Limit 4, three strikes leave count 1 and show 1; the fourth strike gives 0.
                var count = Limit - progress.FastStrikesMade;
                if (count > 0)
                {
                    PublishCountToDialog(DummyCombatTutorial.FastStrikesTextLine(count, Language.SelectedTutorialTipsLanguage));
                }
                else
                {
                    // Adding StrongStrikesMade at 0 lets CountStrongStrikesSystem start counting.
                    // Because this is an add, it also triggers
                    // ActivateEnchantedStrikeTutorialSystem, which then shows the full count of 2.
                    progress
                       .AddStrongStrikesMade(0)
                       .RemoveFastStrikesMade();

                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.CombatBlockTutorial);
                }
            }
        }
    }
}
