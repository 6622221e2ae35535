/// <summary>
/// Gives an entity a float DamageDealt value, readable raw or as a component, with chainable add,
/// replace and remove.
/// </summary>
public interface IDamageDealtEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float DamageDealt { get; }
    Gameplay.EffectProcessing.Affection.DamageDealt damageDealt { get; }
    bool hasDamageDealt { get; }

    TEntity AddDamageDealt(float newValue);
    TEntity ReplaceDamageDealt(float newValue);
    TEntity RemoveDamageDealt();
}
