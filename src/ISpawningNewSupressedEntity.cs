/// <summary>
/// Flag contract: isSpawningNewSupressed is read and set as a bool.
/// </summary>
public interface ISpawningNewSupressedEntity
{
    bool isSpawningNewSupressed { get; set; }
}
