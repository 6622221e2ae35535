/// <summary>
/// Contract for entities holding a FxColorize value.
/// </summary>
public interface IFxColorizeEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    UnityEngine.Color FxColorize { get; }
    Gameplay.Components.FxColorize fxColorize { get; }
    bool hasFxColorize { get; }

    TEntity AddFxColorize(UnityEngine.Color newValue);
    TEntity ReplaceFxColorize(UnityEngine.Color newValue);
    TEntity RemoveFxColorize();
}
