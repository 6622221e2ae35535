/*
 * Lets parries count toward the block step. Each time an effect entity gains Parry, BlocksMade on
 * every progress entity that has it goes up by one, the same way CountBlocksSystem counts real
 * blocks.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountParryAsBlocksSystem : ReactiveSystem<EffectEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountParryAsBlocksSystem(EffectContext effects, TutorialContext tutorial) : base(effects)
        {
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.BlocksMade));
        }

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
            context.CreateCollector(EffectMatcher.Parry.Added());

        protected override bool Filter(EffectEntity entity) => true;

        protected override void Execute(List<EffectEntity> entities)
        {
            // Several parries collected in one frame still add only one.
            foreach (TutorialEntity progress in _progresses)
            {
                progress.ReplaceBlocksMade(progress.BlocksMade + 1);
            }
        }
    }
}
