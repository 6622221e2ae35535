/// <summary>
/// Contract for entities holding a SecondaryValue value.
/// </summary>
public interface ISecondaryValueEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Float held by the SecondaryValue component. hasSecondaryValue tells whether it is present.
    /// </summary>
    float SecondaryValue { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue secondaryValue { get; }
    bool hasSecondaryValue { get; }

    /// <summary>
    /// Mutators return the entity for chaining.
    /// </summary>
    TEntity AddSecondaryValue(float newValue);
    TEntity ReplaceSecondaryValue(float newValue);
    TEntity RemoveSecondaryValue();
}
