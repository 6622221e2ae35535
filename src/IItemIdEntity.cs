/// <summary>
/// Contract for entities holding a ItemId value.
/// </summary>
public interface IItemIdEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    System.Guid ItemId { get; }
    Gameplay.EffectProcessing.Affection.ItemId itemId { get; }
    bool hasItemId { get; }

    TEntity AddItemId(System.Guid newValue);
    TEntity ReplaceItemId(System.Guid newValue);
    TEntity RemoveItemId();
}
