/// <summary>
/// Marks an entity as CooldownUp through a settable boolean flag property.
/// </summary>
public interface ICooldownUpEntity
{
    bool isCooldownUp { get; set; }
}
