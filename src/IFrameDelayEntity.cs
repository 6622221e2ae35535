/// <summary>
/// Gives an entity an integer FrameDelay, held in FrameDelayComponent, with a presence flag and
/// chainable add, replace and remove.
/// </summary>
public interface IFrameDelayEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    int FrameDelay { get; }
    Common.Timers.Delays.FrameDelayComponent frameDelay { get; }
    bool hasFrameDelay { get; }

    TEntity AddFrameDelay(int newValue);
    TEntity ReplaceFrameDelay(int newValue);
    TEntity RemoveFrameDelay();
}
