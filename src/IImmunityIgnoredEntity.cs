/// <summary>
/// Flag contract: isImmunityIgnored is read and set as a bool.
/// </summary>
public interface IImmunityIgnoredEntity
{
    bool isImmunityIgnored { get; set; }
}
