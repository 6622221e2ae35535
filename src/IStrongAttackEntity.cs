/// <summary>
/// Flag contract: isStrongAttack is read and set as a bool.
/// </summary>
public interface IStrongAttackEntity
{
    bool isStrongAttack { get; set; }
}
