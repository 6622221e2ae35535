/// <summary>
/// Gives an entity an AttackProjectileParams value held in the AttackProjectile component.
/// hasAttackProjectile tells whether it's set, and add, replace and remove each return the entity
/// so calls can be chained.
/// </summary>
public interface IAttackProjectileEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams AttackProjectile { get; }
    Gameplay.Combat.Attacks.AttackProjectile attackProjectile { get; }
    bool hasAttackProjectile { get; }

    TEntity AddAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue);
    TEntity ReplaceAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue);
    TEntity RemoveAttackProjectile();
}
