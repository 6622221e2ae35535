/// <summary>
/// Gives an entity a float DestroyTimer value, readable raw or as a component, with chainable add,
/// replace and remove.
/// </summary>
public interface IDestroyTimerEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float DestroyTimer { get; }
    Common.Timers.DestroyTimer.DestroyTimer destroyTimer { get; }
    bool hasDestroyTimer { get; }

    TEntity AddDestroyTimer(float newValue);
    TEntity ReplaceDestroyTimer(float newValue);
    TEntity RemoveDestroyTimer();
}
