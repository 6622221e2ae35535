/*
 * Answers whether a world point lands on a staggered target. It keeps a live group of entities
 * that are staggered, hit-detectable, front-orderable and affectable, and asks the physics cast
 * for the front-most one at that point.
 */
using Gameplay.GamePhysics;
using CodeBase.Enemies.Movement.MovingStrategies;
using Entitas;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks
{
    public class StaggeredTargetEvaluationSystem : ISystem
    {
        private readonly IPhysicsCast _physicsCast;
        private readonly IGroup<GameEntity> _staggeredTargets;

        public StaggeredTargetEvaluationSystem( GameContext game, IPhysicsCast physicsCast)
        {
            _physicsCast = physicsCast;

            _staggeredTargets = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Staggered, GameMatcher.HitDetector, 
                    GameMatcher.FrontOrderable, GameMatcher.Affectable));
        }

        /// <summary>
        /// True when the cast finds any matching entity at the point; a null result means no
        /// staggered target is there.
        /// </summary>
        public bool Evaluate(Vector3 worldPosition) =>
            _physicsCast.FrontMostTarget(worldPosition, _staggeredTargets) != null;
    }
}
