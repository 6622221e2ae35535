/// <summary>
/// Gives an entity a Mechanics.Element, held in ElementComponent, with a presence flag and
/// chainable add, replace and remove.
/// </summary>
public interface IElementEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Mechanics.Element Element { get; }
    Gameplay.Combat.Attacks.ElementComponent element { get; }
    bool hasElement { get; }

    TEntity AddElement(Mechanics.Element newValue);
    TEntity ReplaceElement(Mechanics.Element newValue);
    TEntity RemoveElement();
}
