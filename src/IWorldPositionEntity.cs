/// <summary>
/// Contract for entities holding a WorldPosition value.
/// </summary>
public interface IWorldPositionEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Position vector. ApplyDamageSystem passes it into PerformedDamage.
    /// </summary>
    UnityEngine.Vector3 WorldPosition { get; }
    Gameplay.Components.WorldPosition worldPosition { get; }
    bool hasWorldPosition { get; }

    /// <summary>
    /// Mutators return the entity for chaining.
    /// </summary>
    TEntity AddWorldPosition(UnityEngine.Vector3 newValue);
    TEntity ReplaceWorldPosition(UnityEngine.Vector3 newValue);
    TEntity RemoveWorldPosition();
}
