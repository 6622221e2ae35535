/// <summary>
/// Contract for entities holding a TargetAllyPositions value.
/// </summary>
public interface ITargetAllyPositionsEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    /// <summary>
    /// List of AllyPosition values held by TargetAllyPositionsComponent. hasTargetAllyPositions
    /// tells whether the component is present on the entity.
    /// </summary>
    System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> TargetAllyPositions { get; }
    Gameplay.Bosses.Common.TargetAllyPositionsComponent targetAllyPositions { get; }
    bool hasTargetAllyPositions { get; }

    /// <summary>
    /// Add, Replace and Remove take or drop the whole list as one value and return the entity, so
    /// calls can chain.
    /// </summary>
    TEntity AddTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue);
    TEntity ReplaceTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue);
    TEntity RemoveTargetAllyPositions();
}
