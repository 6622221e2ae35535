/// <summary>
/// Gives an entity a float CastDuration, readable raw or as its component, with add, replace and
/// remove calls returning the entity.
/// </summary>
public interface ICastDurationEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float CastDuration { get; }
    Gameplay.Spellcast.CastDuration castDuration { get; }
    bool hasCastDuration { get; }

    TEntity AddCastDuration(float newValue);
    TEntity ReplaceCastDuration(float newValue);
    TEntity RemoveCastDuration();
}
