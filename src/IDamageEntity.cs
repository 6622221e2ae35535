/// <summary>
/// Gives an entity a float Damage value with a presence flag and chainable add, replace and remove.
/// </summary>
public interface IDamageEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float Damage { get; }
    Gameplay.Components.Damage damage { get; }
    bool hasDamage { get; }

    TEntity AddDamage(float newValue);
    TEntity ReplaceDamage(float newValue);
    TEntity RemoveDamage();
}
