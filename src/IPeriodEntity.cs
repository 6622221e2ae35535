/// <summary>
/// Contract for entities holding a Period value.
/// </summary>
public interface IPeriodEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    float Period { get; }
    Gameplay.EffectProcessing.Common.EffectComponents.Period period { get; }
    bool hasPeriod { get; }

    TEntity AddPeriod(float newValue);
    TEntity ReplacePeriod(float newValue);
    TEntity RemovePeriod();
}
