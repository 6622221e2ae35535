/// <summary>
/// Flag contract: isPercentage is read and set as a bool.
/// </summary>
public interface IPercentageEntity
{
    bool isPercentage { get; set; }
}
