/// <summary>
/// Contract for entities holding a Kind value.
/// </summary>
public interface IKindEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Effect kind held by the Kind component. hasKind tells whether that component is present.
    /// </summary>
    Assets.CodeBase.StaticData.EntityIds.EffectKind Kind { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Kind kind { get; }
    bool hasKind { get; }

    /// <summary>
    /// Add, Replace and Remove each return the entity, so calls can chain.
    /// </summary>
    TEntity AddKind(Assets.CodeBase.StaticData.EntityIds.EffectKind newValue);
    TEntity ReplaceKind(Assets.CodeBase.StaticData.EntityIds.EffectKind newValue);
    TEntity RemoveKind();
}
