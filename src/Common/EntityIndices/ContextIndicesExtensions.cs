/*
 * Reads the entity indices that EffectEntityIndices and GameEntityIndices register. Each lookup
 * fetches an index by its string name, casts it to the key type it was built with, and returns the
 * set stored under the given key. Effect lookups are keyed by target IAffectable, and buildup bars
 * by effect id. The indices must already be registered, and the casts only hold while the
 * registered key types stay as shown.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;

namespace Common.EntityIndices
{
  public static class ContextIndicesExtensions
  {
    public static HashSet<EffectEntity> GetAllStatusesOn(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.AllStatuses)).GetEntities(value);

    public static HashSet<EffectEntity> GetActiveStatusesOn(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.ActiveStatuses)).GetEntities(value);
    
    public static HashSet<EffectEntity> GetActiveOnAttackEffectStatusesOn(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.ActiveOnAttackEffectStatuses)).GetEntities(value);

    public static HashSet<EffectEntity> GetActiveTimedStatusesOn(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.ActiveTimedStatuses)).GetEntities(value);
    
    public static HashSet<EffectEntity> GetActiveBuildupStatusesOn(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.ActiveBuildupStatuses)).GetEntities(value);

    
    public static HashSet<EffectEntity> GetAllReversibleStatuses(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.AllReversibleStatuses)).GetEntities(value);

    public static HashSet<EffectEntity> GetActiveReversibleStatuses(this EffectContext context, IAffectable value) => 
      ((EntityIndex<EffectEntity, IAffectable>)context.GetEntityIndex(EffectEntityIndices.ActiveReversibleStatuses)).GetEntities(value);

    
    /// <summary>
    /// Returns one bar for the effect, or null if there is none; with several bars, which one comes
    /// back depends on set order.
    /// </summary>
    public static GameEntity GetBuildupBar(this GameContext context, int effectId) => 
      context.GetBuildupBars(effectId).FirstOrDefault();

    public static HashSet<GameEntity> GetBuildupBars(this GameContext context, int effectId) =>
      ((EntityIndex<GameEntity, int>)context.GetEntityIndex(GameEntityIndices.StatusBuildupBars)).GetEntities(effectId);
    
    /// <summary>
    /// Clears buffer and refills it from the set, giving a list that stays fixed if the index
    /// changes during iteration; the same buffer is returned.
    /// </summary>
    public static List<TEntity> GetEntities<TEntity>(this HashSet<TEntity> hashSet, List<TEntity> buffer) 
    {
      buffer.Clear();
      buffer.AddRange(hashSet);
      return buffer;
    }
  }
}
