/// <summary>
/// Contract for entities holding a Id value.
/// </summary>
public interface IIdEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    int Id { get; }
    Gameplay.Components.Id id { get; }
    bool hasId { get; }

    TEntity AddId(int newValue);
    TEntity ReplaceId(int newValue);
    TEntity RemoveId();
}
