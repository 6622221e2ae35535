/*
 * For every damage entity whose origin is a riposte, creates a camera shake entity on each
 * execution. A riposte hit made of several damage entities therefore shakes once per entity.
 */
using Assets.Entitas;
using Entitas;
using Mechanics;

namespace Gameplay.Combat.Systems
{
    public class ShakeCameraOnStrongHitsSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _damages;

        public ShakeCameraOnStrongHitsSystem(GameContext game) =>
            _damages = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.DamageDealt,
                GameMatcher.Origin,
                GameMatcher.Target));

        public void Execute()
        {
            foreach (GameEntity entity in _damages)
            {
                if (entity.Origin.IsRiposte())
                    CreateEntity.AsCameraShake();
            }
        }
    }
}
