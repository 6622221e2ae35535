/// <summary>
/// Gives an entity a float CooldownDuration, readable raw or as a component, with a presence flag
/// and chainable add, replace and remove.
/// </summary>
public interface ICooldownDurationEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float CooldownDuration { get; }
    Common.Timers.Cooldowns.CooldownDuration cooldownDuration { get; }
    bool hasCooldownDuration { get; }

    TEntity AddCooldownDuration(float newValue);
    TEntity ReplaceCooldownDuration(float newValue);
    TEntity RemoveCooldownDuration();
}
