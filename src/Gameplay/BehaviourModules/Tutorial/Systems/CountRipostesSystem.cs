/*
 * Counts ripostes. Each time an attack entity gains RiposteSwing, RipostesMade on every progress
 * entity that has it goes up by one. FinishTutorialSystem ends the tutorial based on that value.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountRipostesSystem : ReactiveSystem<AttackEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountRipostesSystem(AttackContext attackContext, TutorialContext tutorial) : base(attackContext)
        {
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.RipostesMade));
        }

        protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
            context.CreateCollector(AttackMatcher.RiposteSwing.Added());

        protected override bool Filter(AttackEntity entity) => true;

        protected override void Execute(List<AttackEntity> entities)
        {
            // Adds one per execution, however many riposte swings were collected.
            foreach (TutorialEntity progress in _progresses)
            {
                progress.ReplaceRipostesMade(progress.RipostesMade + 1);
            }
        }
    }
}
