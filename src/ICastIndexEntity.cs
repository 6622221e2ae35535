/// <summary>
/// Gives an entity an integer CastIndex with a presence flag and chainable add, replace and remove
/// calls.
/// </summary>
public interface ICastIndexEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    int CastIndex { get; }
    Gameplay.Bosses.Common.CastIndex castIndex { get; }
    bool hasCastIndex { get; }

    TEntity AddCastIndex(int newValue);
    TEntity ReplaceCastIndex(int newValue);
    TEntity RemoveCastIndex();
}
