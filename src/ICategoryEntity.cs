/// <summary>
/// Gives an entity an EffectCategory, readable raw or through the Category component; hasCategory
/// reports presence, and add, replace and remove return the entity.
/// </summary>
public interface ICategoryEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    CodeBase.StaticData.Repositories.Effects.EffectCategory Category { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Category category { get; }
    bool hasCategory { get; }

    TEntity AddCategory(CodeBase.StaticData.Repositories.Effects.EffectCategory newValue);
    TEntity ReplaceCategory(CodeBase.StaticData.Repositories.Effects.EffectCategory newValue);
    TEntity RemoveCategory();
}
