/// <summary>
/// Contract for entities holding a GameObj value.
/// </summary>
public interface IGameObjEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    UnityEngine.GameObject GameObj { get; }
    Gameplay.Components.GameObj gameObj { get; }
    bool hasGameObj { get; }

    TEntity AddGameObj(UnityEngine.GameObject newValue);
    TEntity ReplaceGameObj(UnityEngine.GameObject newValue);
    TEntity RemoveGameObj();
}
