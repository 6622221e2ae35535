/// <summary>
/// Contract for entities holding a TimeSinceLastTick value.
/// </summary>
public interface ITimeSinceLastTickEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Float held by the TimeSinceLastTick component. hasTimeSinceLastTick tells whether it is
    /// present.
    /// </summary>
    float TimeSinceLastTick { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick timeSinceLastTick { get; }
    bool hasTimeSinceLastTick { get; }

    /// <summary>
    /// Mutators return the entity, so calls can chain.
    /// </summary>
    TEntity AddTimeSinceLastTick(float newValue);
    TEntity ReplaceTimeSinceLastTick(float newValue);
    TEntity RemoveTimeSinceLastTick();
}
