/// <summary>
/// Exposes AppliedEffect as a flag component toggled through a boolean property.
/// </summary>
public interface IAppliedEffectEntity
{
    bool isAppliedEffect { get; set; }
}
