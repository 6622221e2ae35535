using Entitas;
using Gameplay.Combat.Attacks;

namespace Gameplay.Combat.Systems
{
    /// <summary>
    /// Deals the reduced damage to its target, unless the target is invulnerable. The damage entity
    /// lives for this one frame: it is marked Destructed, and the systems after this one still read
    /// it before the cleanup.
    /// </summary>
    public class ApplyDamageSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _damages;

        public ApplyDamageSystem(GameContext game) =>
            _damages = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.DamageAfterReductions,
                GameMatcher.WorldPosition,
                GameMatcher.Origin,
                GameMatcher.Producer,
                GameMatcher.Target));

        public void Execute()
        {
            foreach (GameEntity entity in _damages)
            {
                if (!entity.Target.State.IsInvulnerable)
                    entity.Target.ApplyDamage(new PerformedDamage(entity.DamageAfterReductions, entity.WorldPosition,
                        false, entity.Element, entity.Origin, entity.Producer, 0,
                        entity.isPure, entity.isBlowUpIfLethal, entity.isElectric));
                entity.isDestructed = true;
            }
        }
    }
}
