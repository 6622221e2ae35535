/// <summary>
/// Contract for entities holding a Target value.
/// </summary>
public interface ITargetEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// The affectable this entity acts on. ApplyDamageSystem reads its State and calls ApplyDamage
    /// on it.
    /// </summary>
    Assets.CodeBase.Gameplay.Mechanics.IAffectable Target { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Target target { get; }
    bool hasTarget { get; }

    /// <summary>
    /// Mutators return the entity, so calls chain.
    /// </summary>
    TEntity AddTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity ReplaceTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity RemoveTarget();
}
