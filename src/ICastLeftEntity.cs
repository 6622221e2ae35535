/// <summary>
/// Gives an entity a float CastLeft value, with a presence check and chainable add, replace and
/// remove.
/// </summary>
public interface ICastLeftEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float CastLeft { get; }
    Gameplay.Spellcast.CastLeft castLeft { get; }
    bool hasCastLeft { get; }

    TEntity AddCastLeft(float newValue);
    TEntity ReplaceCastLeft(float newValue);
    TEntity RemoveCastLeft();
}
