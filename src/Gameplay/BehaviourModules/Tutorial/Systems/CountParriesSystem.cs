/*
 * Counts parries. Each time an effect entity gains Parry, ParriesMade on every progress entity
 * that has it goes up by one, feeding ActivateRiposteTutorialSystem.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountParriesSystem : ReactiveSystem<EffectEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountParriesSystem(EffectContext effects, TutorialContext tutorial) : base(effects)
        {
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.ParriesMade));
        }

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
            context.CreateCollector(EffectMatcher.Parry.Added());

        protected override bool Filter(EffectEntity entity) => true;

        protected override void Execute(List<EffectEntity> entities)
        {
            // Progress entities without ParriesMade are outside the group, so parries made before
            // the parry step began are not counted here.
            foreach (TutorialEntity progress in _progresses)
            {
                progress.ReplaceParriesMade(progress.ParriesMade + 1);
            }
        }
    }
}
