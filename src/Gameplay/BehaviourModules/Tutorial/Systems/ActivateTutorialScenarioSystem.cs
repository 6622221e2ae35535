/*
 * Plays queued tutorial scenarios: each run, every entity carrying ScenarioId is handed to a
 * Dialog entity's PlayScenario and then destroyed.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateTutorialScenarioSystem : BufferedExecuteSystem<TutorialEntity>
    {
        private readonly IGroup<TutorialEntity> _dialogs;
        private readonly IGroup<TutorialEntity> _requests;

        public ActivateTutorialScenarioSystem(TutorialContext tutorial)
        {
            _dialogs = tutorial.GetGroup(TutorialMatcher.AllOf(TutorialMatcher.Dialog));
            _requests = tutorial.GetGroup(TutorialMatcher.AllOf(TutorialMatcher.ScenarioId));
        }

        public override void Execute()
        {
            // The first dialog consumes and destroys all requests, so any further dialog finds
            // none. With no dialog, the requests wait until one exists.
            foreach (TutorialEntity dialog in _dialogs)
                foreach (TutorialEntity entity in _requests.GetEntities(Buffer))
                {
                    dialog.Dialog.PlayScenario(entity.ScenarioId);
                    entity.Destroy();
                }
        }
    }
}
