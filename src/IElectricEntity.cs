/// <summary>
/// Marks an entity as Electric through a settable boolean flag property.
/// </summary>
public interface IElectricEntity
{
    bool isElectric { get; set; }
}
