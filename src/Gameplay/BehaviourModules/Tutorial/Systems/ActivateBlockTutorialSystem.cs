/*
 * Ends the healing step of the combat tutorial. Whenever the progress entity's HealsMade counter
 * is added or replaced, it shows how many heals remain. At three heals it swaps that counter for a
 * BlocksMade counter starting at 0 and queues the MorphDummyInSmall scenario. CountHealsSystem
 * raises the counter, and ActivateTutorialScenarioSystem plays and destroys the queued scenario
 * entity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Settings;
using StaticData.Dialogs.Backyard;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateBlockTutorialSystem : TutorialCountSystem
    {
        public ActivateBlockTutorialSystem(TutorialContext tutorial, ISettings settings) : base(tutorial, settings)
        {
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.AllOf(
                TutorialMatcher.TutorialProgress,
                TutorialMatcher.HealsMade);

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.HealsMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in Counters.GetEntities(Buffer))
            {
                // Three heals are needed. After one heal count is 2 and the tip shows 2; after the
                // third heal it is 0 and the else branch runs.
                var count = 3 - progress.HealsMade;
                if (count > 0)
                {
                    PublishCountToDialog(DummyCombatTutorial.HealsTextLine(count, Language.SelectedTutorialTipsLanguage));
                }
                else
                {
                    progress
                       .AddBlocksMade(0)
                       .RemoveHealsMade();

                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.MorphDummyInSmall);
                }
            }
        }
    }
}
