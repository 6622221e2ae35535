/// <summary>
/// Contract for entities holding a GuaranteedEffects value.
/// </summary>
public interface IGuaranteedEffectsEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Value of the GuaranteedEffects component. The lowercase member returns the component itself,
    /// and hasGuaranteedEffects tells whether it is present.
    /// </summary>
    System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> GuaranteedEffects { get; }
    Gameplay.Combat.Attacks.GuaranteedEffects guaranteedEffects { get; }
    bool hasGuaranteedEffects { get; }

    /// <summary>
    /// Each mutator returns the entity, so calls can chain.
    /// </summary>
    TEntity AddGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue);
    TEntity ReplaceGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue);
    TEntity RemoveGuaranteedEffects();
}
