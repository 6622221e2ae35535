/*
 * Counts entities in any Entitas context that have all of the given component indices, reading the
 * live group size on every call.
 */
using Entitas;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class CountMatchingEntitiesSystem<TEntity> : IEvaluateSystem<int> 
        where TEntity : class, IEntity
    {
        private readonly IGroup<TEntity> _entities;

        public CountMatchingEntitiesSystem(IContext<TEntity> context, int[] matcherIndices)
        {
            _entities = context.GetGroup(Matcher<TEntity>.AllOf(matcherIndices));
        }

        public int Evaluate()
        {
            return _entities.count;
        }
    }
}
