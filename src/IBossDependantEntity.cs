/// <summary>
/// Marks an entity as BossDependant through a settable boolean flag property.
/// </summary>
public interface IBossDependantEntity
{
    bool isBossDependant { get; set; }
}
