/// <summary>
/// Lets an entity type carry an active Mechanics.Element, read raw or as a component, with add,
/// replace and remove calls that return the entity for chaining.
/// </summary>
public interface IActiveElementEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Mechanics.Element ActiveElement { get; }
    CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement activeElement { get; }
    bool hasActiveElement { get; }

    TEntity AddActiveElement(Mechanics.Element newValue);
    TEntity ReplaceActiveElement(Mechanics.Element newValue);
    TEntity RemoveActiveElement();
}
