/// <summary>
/// Gives an entity a float EffectValue, readable raw or as its component, with a presence flag and
/// chainable add, replace and remove.
/// </summary>
public interface IEffectValueEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float EffectValue { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.EffectValue effectValue { get; }
    bool hasEffectValue { get; }

    TEntity AddEffectValue(float newValue);
    TEntity ReplaceEffectValue(float newValue);
    TEntity RemoveEffectValue();
}
