/// <summary>
/// Lets an entity hold an EffectLink built from an integer id; that Id keys the StatusBuildupBars
/// index.
/// </summary>
public interface IEffectLinkEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    Gameplay.EffectProcessing.Common.EffectComponents.EffectLink effectLink { get; }
    bool hasEffectLink { get; }

    TEntity AddEffectLink(int newId);
    TEntity ReplaceEffectLink(int newId);
    TEntity RemoveEffectLink();
}
