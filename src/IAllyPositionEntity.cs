/// <summary>
/// Gives an entity an AllyPosition value, readable directly or through AllyPositionComponent;
/// hasAllyPosition reports presence, and add, replace and remove each return the entity so calls
/// can be chained.
/// </summary>
public interface IAllyPositionEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition AllyPosition { get; }
    Gameplay.Bosses.Common.AllyPositionComponent allyPosition { get; }
    bool hasAllyPosition { get; }

    TEntity AddAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue);
    TEntity ReplaceAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue);
    TEntity RemoveAllyPosition();
}
