/*
 * Reports the rolled value of a boss entity that has both Solution and RolledValue; if several
 * match it returns the first the group yields, and with none it returns 20.
 */
using Common.Evaluation;
using Entitas;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class ActiveSolutionValueEvaluationSystem : IEvaluateSystem<int>
    {
        private readonly IGroup<BossEntity> _solutions;

        public ActiveSolutionValueEvaluationSystem(BossContext bossContext)
        {
            _solutions = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.Solution, BossMatcher.RolledValue));
        }

        public int Evaluate()
        {
            foreach (var solution in _solutions)
                return solution.RolledValue;

            return 20;
        }
    }
}
