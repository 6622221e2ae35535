/// <summary>
/// Contract for entities holding a PromiseHandle value.
/// </summary>
public interface IPromiseHandleEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// Pending promise held by the PromiseHandle component. hasPromiseHandle tells whether one is
    /// attached.
    /// </summary>
    RSG.IPendingPromise PromiseHandle { get; }
    Common.Timers.Delays.PromiseHandle promiseHandle { get; }
    bool hasPromiseHandle { get; }

    /// <summary>
    /// Each mutator returns the entity, so calls chain.
    /// </summary>
    TEntity AddPromiseHandle(RSG.IPendingPromise newValue);
    TEntity ReplacePromiseHandle(RSG.IPendingPromise newValue);
    TEntity RemovePromiseHandle();
}
