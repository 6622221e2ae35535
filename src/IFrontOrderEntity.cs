/// <summary>
/// Gives an entity an integer FrontOrder with a presence flag and add, replace and remove calls
/// returning the entity.
/// </summary>
public interface IFrontOrderEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    int FrontOrder { get; }
    Gameplay.Components.FrontOrder frontOrder { get; }
    bool hasFrontOrder { get; }

    TEntity AddFrontOrder(int newValue);
    TEntity ReplaceFrontOrder(int newValue);
    TEntity RemoveFrontOrder();
}
