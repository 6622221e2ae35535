/// <summary>
/// Flag contract: isPure is read and set as a bool.
/// </summary>
public interface IPureEntity
{
    bool isPure { get; set; }
}
