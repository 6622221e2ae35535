/// <summary>
/// Contract for entities holding a Rage value.
/// </summary>
public interface IRageEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float Rage { get; }
    Gameplay.Components.Rage rage { get; }
    bool hasRage { get; }

    TEntity AddRage(float newValue);
    TEntity ReplaceRage(float newValue);
    TEntity RemoveRage();
}
