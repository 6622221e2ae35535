/// <summary>
/// Gives an entity a float DelayDuration, stored in DelayDurationComponent, with a presence flag
/// and chainable add, replace and remove calls.
/// </summary>
public interface IDelayDurationEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float DelayDuration { get; }
    Common.Timers.Delays.DelayDurationComponent delayDuration { get; }
    bool hasDelayDuration { get; }

    TEntity AddDelayDuration(float newValue);
    TEntity ReplaceDelayDuration(float newValue);
    TEntity RemoveDelayDuration();
}
