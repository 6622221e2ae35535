/// <summary>
/// Contract for entities holding a SoundFxPath value.
/// </summary>
public interface ISoundFxPathEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    string SoundFxPath { get; }
    Gameplay.Components.SoundFxPath soundFxPath { get; }
    bool hasSoundFxPath { get; }

    TEntity AddSoundFxPath(string newValue);
    TEntity ReplaceSoundFxPath(string newValue);
    TEntity RemoveSoundFxPath();
}
