/*
 * Older variant of the parry step, driven by blocked projectiles. When ProjectileBlocksMade is
 * added or replaced, it shows how many projectile blocks remain. After one block it replaces that
 * counter with ParriesMade at 0 and queues the CombatTutorial7 scenario.
 * CountProjectileBlocksSystem raises the counter.
 */
using System.Collections.Generic;
using CodeBase.Settings;
using StaticData.Dialogs.Backyard;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateParryTutorialSystemDeprecated : TutorialCountSystem
    {
        private const int Limit = 1;

        public ActivateParryTutorialSystemDeprecated(TutorialContext tutorial, ISettings settings) : base(tutorial,
            settings)
        {
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.AllOf(
                TutorialMatcher.TutorialProgress,
                TutorialMatcher.ProjectileBlocksMade);

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.ProjectileBlocksMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in Counters.GetEntities(Buffer))
            {
                  // With Limit 1, a fresh counter at 0 shows 1, and the first neutralized
                  // projectile brings count to 0.
                  var count = Limit - progress.ProjectileBlocksMade;
                if (count > 0)
                {
                    PublishCountToDialog(DummyCombatTutorial.ProjectileBlocksTextLine(count, Language.SelectedTutorialTipsLanguage));
                }
                else
                {
                    // Adding ParriesMade hands the entity to CountParriesSystem and
                    // ActivateRiposteTutorialSystem. Removing ProjectileBlocksMade stops further
                    // projectile counting.
                    progress
                       .AddParriesMade(0)
                       .RemoveProjectileBlocksMade();

                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.CombatTutorial7);
                }
            }
        }
    }
}
