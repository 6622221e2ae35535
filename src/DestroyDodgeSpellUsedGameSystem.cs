/*
 * Each cleanup pass destroys every game entity that has DodgeSpellUsed, copying the group into a
 * reused buffer first so that destroying entities does not alter the collection being looped over.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDodgeSpellUsedGameSystem : ICleanupSystem {
        
    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer = new List<GameEntity>();
    
    public DestroyDodgeSpellUsedGameSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.DodgeSpellUsed);
    }

    public void Cleanup() {
        foreach (GameEntity entity in _group.GetEntities(_buffer)) {
            entity.Destroy();
        }
    }
}
