/*
 * Counts blocks for the tutorial. Whenever an affection entity gains both Blocked and Target, the
 * BlocksMade counter on every progress entity that has one goes up by one.
 * ActivateParryTutorialSystem then checks that counter.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountBlocksSystem : ReactiveSystem<AffectionEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountBlocksSystem(AffectionContext affections, TutorialContext tutorial) : base(affections)
        {
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.BlocksMade));
        }

        protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
            context.CreateCollector(AffectionMatcher.AllOf(
                AffectionMatcher.Blocked,
                AffectionMatcher.Target).Added());

        protected override bool Filter(AffectionEntity entity) => true;

        protected override void Execute(List<AffectionEntity> entities)
        {
            // The collected entities are not iterated, so several blocks collected in the same
            // frame add only one.
            foreach (TutorialEntity progress in _progresses)
            {
                progress.ReplaceBlocksMade(progress.BlocksMade + 1);
            }
        }
    }
}
