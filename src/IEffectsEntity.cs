/// <summary>
/// Gives an entity a List of EffectDescription entries, readable raw or through the Effects
/// component, with hasEffects and add, replace and remove calls that return the entity for
/// chaining.
/// </summary>
public interface IEffectsEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> Effects { get; }
    Gameplay.Combat.Attacks.Effects effects { get; }
    bool hasEffects { get; }

    TEntity AddEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue);
    TEntity ReplaceEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue);
    TEntity RemoveEffects();
}
