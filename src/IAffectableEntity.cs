/// <summary>
/// Gives an entity an IAffectable value, readable raw or through its Affectable component, plus a
/// presence flag and add, replace and remove calls that return the entity.
/// </summary>
public interface IAffectableEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Assets.CodeBase.Gameplay.Mechanics.IAffectable Affectable { get; }
    Gameplay.Components.Affectable affectable { get; }
    bool hasAffectable { get; }

    TEntity AddAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity ReplaceAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue);
    TEntity RemoveAffectable();
}
