/// <summary>
/// Contract for entities holding a Origin value.
/// </summary>
public interface IOriginEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Mechanics.DamageOrigin Origin { get; }
    Gameplay.Combat.Attacks.Origin origin { get; }
    bool hasOrigin { get; }

    TEntity AddOrigin(Mechanics.DamageOrigin newValue);
    TEntity ReplaceOrigin(Mechanics.DamageOrigin newValue);
    TEntity RemoveOrigin();
}
