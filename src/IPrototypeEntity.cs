/// <summary>
/// Contract for entities holding a Prototype value.
/// </summary>
public interface IPrototypeEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Effect type id held by the Prototype component. hasPrototype tells whether that component is
    /// present.
    /// </summary>
    Assets.CodeBase.StaticData.EntityIds.EffectTypeId Prototype { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Prototype prototype { get; }
    bool hasPrototype { get; }

    /// <summary>
    /// Add, Replace and Remove each return the entity, so calls can chain.
    /// </summary>
    TEntity AddPrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue);
    TEntity ReplacePrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue);
    TEntity RemovePrototype();
}
