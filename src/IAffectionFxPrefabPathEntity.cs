/// <summary>
/// Gives an entity an AffectionFxPrefabPath string, with a presence flag and add, replace and
/// remove calls that each return the entity for chaining.
/// </summary>
public interface IAffectionFxPrefabPathEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    string AffectionFxPrefabPath { get; }
    Gameplay.Components.AffectionFxPrefabPath affectionFxPrefabPath { get; }
    bool hasAffectionFxPrefabPath { get; }

    TEntity AddAffectionFxPrefabPath(string newValue);
    TEntity ReplaceAffectionFxPrefabPath(string newValue);
    TEntity RemoveAffectionFxPrefabPath();
}
