/// <summary>
/// Gives an entity a System.Action stored as DelayedAction, with a presence flag and add, replace
/// and remove calls returning the entity.
/// </summary>
public interface IDelayedActionEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    System.Action DelayedAction { get; }
    Common.Timers.Delays.DelayedAction delayedAction { get; }
    bool hasDelayedAction { get; }

    TEntity AddDelayedAction(System.Action newValue);
    TEntity ReplaceDelayedAction(System.Action newValue);
    TEntity RemoveDelayedAction();
}
