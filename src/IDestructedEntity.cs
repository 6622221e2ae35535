/// <summary>
/// Marks an entity as Destructed through a settable boolean flag property.
/// </summary>
public interface IDestructedEntity
{
    bool isDestructed { get; set; }
}
