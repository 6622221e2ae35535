/// <summary>
/// Contract for entities holding a FxPrefabPath value.
/// </summary>
public interface IFxPrefabPathEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    string FxPrefabPath { get; }
    Gameplay.Components.FxPrefabPath fxPrefabPath { get; }
    bool hasFxPrefabPath { get; }

    TEntity AddFxPrefabPath(string newValue);
    TEntity ReplaceFxPrefabPath(string newValue);
    TEntity RemoveFxPrefabPath();
}
