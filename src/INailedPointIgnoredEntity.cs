/// <summary>
/// Flag contract: isNailedPointIgnored is read and set as a bool.
/// </summary>
public interface INailedPointIgnoredEntity
{
    bool isNailedPointIgnored { get; set; }
}
