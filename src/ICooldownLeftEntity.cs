/// <summary>
/// Gives an entity a float CooldownLeft, readable raw or as its component, plus chainable add,
/// replace and remove calls.
/// </summary>
public interface ICooldownLeftEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float CooldownLeft { get; }
    Common.Timers.Cooldowns.CooldownLeft cooldownLeft { get; }
    bool hasCooldownLeft { get; }

    TEntity AddCooldownLeft(float newValue);
    TEntity ReplaceCooldownLeft(float newValue);
    TEntity RemoveCooldownLeft();
}
