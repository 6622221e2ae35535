/*
 * Registers seven indices on the effect context, each mapping a target IAffectable to the effect
 * entities aimed at it that match a component filter. All filters need Target and AppliedEffect,
 * and the Active ones also exclude Unapplied. The narrower filters add TimeLeft, Buildup with
 * BuildupMax, Reversible with ReversalEffects, or OnAttackEffect. Initialize has to run before
 * ContextIndicesExtensions looks these indices up.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;
using Zenject;

namespace Common.EntityIndices
{
  public class EffectEntityIndices : IInitializable
  {
    /// <summary>
    /// These strings are the names the indices are registered and looked up under. Some differ from
    /// their constant names, as ActiveBuildupStatuses is stored as "BuildupStatuses", so always
    /// refer to the constant.
    /// </summary>
    public const string ActiveStatuses = "ActiveStatuses";
    public const string AllStatuses = "Statuses";

    public const string ActiveTimedStatuses = "ActiveTimedStatuses";
    public const string ActiveBuildupStatuses = "BuildupStatuses";

    public const string ActiveReversibleStatuses = "ActiveReversibleStatuses";
    public const string AllReversibleStatuses = "ReversibleStatuses";

    public const string ActiveOnAttackEffectStatuses = "ActiveOnAttackEffectStatuses";

    private readonly EffectContext _effectContext;

    public EffectEntityIndices(EffectContext effectContext)
    {
      _effectContext = effectContext;
    }

    public void Initialize()
    {
      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(AllStatuses,
         _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect)),
         (entity, _) => entity.Target));

      // Membership follows the group, so an effect that gains Unapplied drops out of this index
      // while staying in AllStatuses.
      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(ActiveStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect)
          .NoneOf(EffectMatcher.Unapplied)), (entity, _) => entity.Target));

      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(ActiveTimedStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect, EffectMatcher.TimeLeft)
          .NoneOf(EffectMatcher.Unapplied)), (entity, _) => entity.Target));

      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(ActiveBuildupStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect, EffectMatcher.Buildup, EffectMatcher.BuildupMax)
          .NoneOf(EffectMatcher.Unapplied)), (entity, _) => entity.Target));

      
      // AllReversibleStatuses keeps reversible effects after they are unapplied, unlike
      // ActiveReversibleStatuses below.
      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(AllReversibleStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect, EffectMatcher.Reversible, EffectMatcher.ReversalEffects)), (entity, _) => entity.Target));

      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(ActiveReversibleStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect, EffectMatcher.Reversible, EffectMatcher.ReversalEffects)
          .NoneOf(EffectMatcher.Unapplied)), (entity, _) => entity.Target));

      _effectContext.AddEntityIndex(new EntityIndex<EffectEntity, IAffectable>(ActiveOnAttackEffectStatuses,
        _effectContext.GetGroup(EffectMatcher.AllOf(EffectMatcher.Target, EffectMatcher.AppliedEffect, EffectMatcher.OnAttackEffect)
          .NoneOf(EffectMatcher.Unapplied)), (entity, _) => entity.Target));
    }
  }
}
