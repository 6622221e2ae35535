/// <summary>
/// Flag contract: isMutedSounds is read and set as a bool.
/// </summary>
public interface IMutedSoundsEntity
{
    bool isMutedSounds { get; set; }
}
