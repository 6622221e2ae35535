/// <summary>
/// Gives an entity a float Delay, held in DelayComponent, with chainable add, replace and remove
/// calls.
/// </summary>
public interface IDelayEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float Delay { get; }
    Common.Timers.Delays.DelayComponent delay { get; }
    bool hasDelay { get; }

    TEntity AddDelay(float newValue);
    TEntity ReplaceDelay(float newValue);
    TEntity RemoveDelay();
}
