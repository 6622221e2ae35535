/// <summary>
/// Marks an entity as AttackProjectileGuaranteed through a settable boolean flag.
/// </summary>
public interface IAttackProjectileGuaranteedEntity
{
    bool isAttackProjectileGuaranteed { get; set; }
}
