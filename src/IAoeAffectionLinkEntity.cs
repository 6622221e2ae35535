/// <summary>
/// Lets an entity hold an AoeAffectionLink built from an integer id; there is no raw getter, only
/// the component itself.
/// </summary>
public interface IAoeAffectionLinkEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink aoeAffectionLink { get; }
    bool hasAoeAffectionLink { get; }

    TEntity AddAoeAffectionLink(int newId);
    TEntity ReplaceAoeAffectionLink(int newId);
    TEntity RemoveAoeAffectionLink();
}
