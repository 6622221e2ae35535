/*
 * Counts heals for the tutorial. Whenever an affection entity gains both Healed and Target,
 * HealsMade on every progress entity carrying that counter goes up by one.
 * ActivateBlockTutorialSystem reacts to the new value.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class CountHealsSystem : ReactiveSystem<AffectionEntity>
    {
        private readonly IGroup<TutorialEntity> _progresses;

        public CountHealsSystem(AffectionContext affections, TutorialContext tutorial) : base(affections)
        {
            // Once ActivateBlockTutorialSystem removes HealsMade, this group is empty and heals
            // stop counting.
            _progresses = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.HealsMade));
        }

        protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
            context.CreateCollector(AffectionMatcher.AllOf(
                AffectionMatcher.Healed,
                AffectionMatcher.Target).Added());

        protected override bool Filter(AffectionEntity entity) => true;

        protected override void Execute(List<AffectionEntity> entities)
        {
            // Adds one per execution, however many heal entities were collected together.
            foreach (TutorialEntity progress in _progresses)
            {
                progress.ReplaceHealsMade(progress.HealsMade + 1);
            }
        }
    }
}
