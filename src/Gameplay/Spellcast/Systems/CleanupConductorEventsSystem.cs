/*
 * Destroys every game entity carrying ConductorEvent each time cleanup runs, so such event
 * entities do not outlast that pass; the group is copied into Buffer before destroying.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Spellcast.Systems
{
    public class CleanupConductorEventsSystem : BufferedCleanupSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _events;

        public CleanupConductorEventsSystem(GameContext game) =>
            _events = game.GetGroup(GameMatcher.AllOf(GameMatcher.ConductorEvent));

        protected override void Cleanup()
        {
            foreach (GameEntity entity in _events.GetEntities(Buffer))
                entity.Destroy(); 
        }
    }
}
