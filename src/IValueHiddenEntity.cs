/// <summary>
/// Flag contract: isValueHidden is read and set as a bool.
/// </summary>
public interface IValueHiddenEntity
{
    bool isValueHidden { get; set; }
}
