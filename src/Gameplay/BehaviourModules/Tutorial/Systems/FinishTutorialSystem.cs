/*
 * Ends the combat tutorial. When RipostesMade is added or replaced and one riposte has been
 * counted, it destroys the progress entity, switches the player's parry hint off again and queues
 * the CombatTutorial9 scenario.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay;
using CodeBase.Settings;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class FinishTutorialSystem :TutorialCountSystem
    {
        private const int Limit = 1;

        public FinishTutorialSystem(TutorialContext tutorial, ISettings settings) : base(tutorial, settings)
        {
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.AllOf(
                TutorialMatcher.TutorialProgress,
                TutorialMatcher.RipostesMade);

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.RipostesMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (TutorialEntity progress in Counters.GetEntities(Buffer))
            {
                var count = Limit - progress.RipostesMade;
                // With Limit 1, the counter added at 0 gives count 1 and does nothing; the first
                // riposte gives 0.
                if (count <= 0)
                {
                    // Destroying the whole progress entity removes it from every tutorial counter
                    // group, so no further step can trigger.
                    progress.Destroy();

                    Player.Get.State.SetParryHintActive(false);
                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.CombatTutorial9);
                }
            }
        }
    }
}
