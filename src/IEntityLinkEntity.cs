/// <summary>
/// Lets an entity hold an EntityLink built from an integer id, exposed only as the component.
/// </summary>
public interface IEntityLinkEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Gameplay.Components.EntityLink entityLink { get; }
    bool hasEntityLink { get; }

    TEntity AddEntityLink(int newId);
    TEntity ReplaceEntityLink(int newId);
    TEntity RemoveEntityLink();
}
