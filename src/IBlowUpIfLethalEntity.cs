/// <summary>
/// Marks an entity as BlowUpIfLethal through a settable boolean flag property.
/// </summary>
public interface IBlowUpIfLethalEntity
{
    bool isBlowUpIfLethal { get; set; }
}
