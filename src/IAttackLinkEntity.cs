/// <summary>
/// Lets an entity hold an AttackLink built from an integer id, which is read only through the
/// component.
/// </summary>
public interface IAttackLinkEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Gameplay.EffectProcessing.Common.EffectComponents.AttackLink attackLink { get; }
    bool hasAttackLink { get; }

    TEntity AddAttackLink(int newId);
    TEntity ReplaceAttackLink(int newId);
    TEntity RemoveAttackLink();
}
