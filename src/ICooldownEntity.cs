/// <summary>
/// Gives an entity a float Cooldown value with a presence flag and chainable add, replace and
/// remove calls.
/// </summary>
public interface ICooldownEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float Cooldown { get; }
    Common.Timers.Cooldowns.Cooldown cooldown { get; }
    bool hasCooldown { get; }

    TEntity AddCooldown(float newValue);
    TEntity ReplaceCooldown(float newValue);
    TEntity RemoveCooldown();
}
