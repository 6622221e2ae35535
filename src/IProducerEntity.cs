/// <summary>
/// Contract for entities holding a Producer value.
/// </summary>
public interface IProducerEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// The affectable that produced this entity. ApplyDamageSystem passes it into PerformedDamage,
    /// and ApplyNextStrongHitModifierSystem looks up modifiers by an attack's Producer.
    /// </summary>
    Assets.CodeBase.Gameplay.Mechanics.IAffectable Producer { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Producer producer { get; }
    bool hasProducer { get; }

    /// <summary>
    /// Mutators return the entity, so calls chain.
    /// </summary>
    TEntity AddProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity ReplaceProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity RemoveProducer();
}
