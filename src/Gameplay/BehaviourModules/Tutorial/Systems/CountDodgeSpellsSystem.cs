/*
 * Counts dodge spell casts for the tutorial and closes that step after two. Each time a game
 * entity gains DodgeSpellUsed, the DodgeSpellUsed counter on the progress entities is raised. On
 * reaching the limit, the whole progress entity is destroyed and the AfterDodgeTutorial scenario
 * is queued.
 */
using System.Collections.Generic;
using CodeBase.Settings;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountDodgeSpellsSystem : ReactiveSystem<GameEntity>
    {
        private const int Limit = 2;

        private readonly IGroup<TutorialEntity> _counters;
        private readonly IGroup<TutorialEntity> _dialogs;
        private readonly LanguageSettings _language;

        private readonly List<TutorialEntity> _tutorialBuffer = new(1);

        public CountDodgeSpellsSystem(GameContext game, TutorialContext tutorial, ISettings settings) : base(game)
        {
            _dialogs = tutorial.GetGroup(TutorialMatcher.Dialog);
            _counters =
                tutorial.GetGroup(
                    TutorialMatcher.AllOf(TutorialMatcher.TutorialProgress, TutorialMatcher.DodgeSpellUsed));
            _language = settings.Language;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.DodgeSpellUsed.Added());

        protected override bool Filter(GameEntity entity) => true;

        protected override void Execute(List<GameEntity> entities)
        {
            // The buffer copy is needed because progress entities may be destroyed inside the
            // loop.
            foreach (TutorialEntity progress in _counters.GetEntities(_tutorialBuffer))
            {
                progress.ReplaceDodgeSpellUsed(progress.DodgeSpellUsed + 1);

                // A counter at 0 becomes 1 after the first dodge, which is below 2, so the loop
                // continues. The second dodge reaches 2 and ends the step.
                if (progress.DodgeSpellUsed < Limit)
                    continue;
                
                progress.Destroy();

                CreateTutorialEntity
                   .Empty()
                   .AddScenarioId(DialogScenarioId.AfterDodgeTutorial);
            }
        }
    }
}
