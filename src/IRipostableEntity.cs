/// <summary>
/// Contract for entities holding a Ripostable value.
/// </summary>
public interface IRipostableEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// The IRipostable held by the Ripostable component. hasRipostable tells whether that component
    /// is present.
    /// </summary>
    Assets.CodeBase.View.Controllers.Enemies.IRipostable Ripostable { get; }
    Gameplay.Combat.Attacks.Ripostable ripostable { get; }
    bool hasRipostable { get; }

    /// <summary>
    /// Mutators return the entity, so calls can chain.
    /// </summary>
    TEntity AddRipostable(Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue);
    TEntity ReplaceRipostable(Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue);
    TEntity RemoveRipostable();
}
