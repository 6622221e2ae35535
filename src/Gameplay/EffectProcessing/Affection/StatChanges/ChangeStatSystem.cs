/*
 * Rebuilds every main stat modifier of a target from the stat-changing affections currently active
 * on it. Each RequestStatRecalculate entity with a Target triggers one pass. The pass gathers the
 * live StatChanged affections on that target, collapses unique ones to one per stat, groups the
 * rest by stat, and overwrites each stat's Mod with the summed change. The request is then marked
 * destructed. Mod is replaced, not adjusted, so the additions of SecondaryStatModChangeSystem and
 * the scaling of WeaponDamageScaleSystem for the same request only survive if they run after this
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Common.Systems;
using Entitas;
using Mechanics;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class ChangeStatSystem : BufferedReactiveSystem<AffectionEntity, AffectionEntity>
  {
    /// <summary>
    /// Active stat changers are entities with a stat change and a target that are not yet
    /// ProcessingFinished.
    /// </summary>
    private readonly IGroup<AffectionEntity> _statChangers;

    public ChangeStatSystem(AffectionContext affections) : base(affections)
    {
      _statChangers = affections
        .GetGroup(AffectionMatcher
          .AllOf(AffectionMatcher.StatChanged, AffectionMatcher.Target)
          .NoneOf(AffectionMatcher.ProcessingFinished));
    }

    protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
      context.CreateCollector(AffectionMatcher.AllOf(AffectionMatcher.RequestStatRecalculate,
        AffectionMatcher.Target).Added());

    protected override bool Filter(AffectionEntity entity) => entity.hasTarget && !entity.isDestructed;

    protected override void Execute(List<AffectionEntity> entities)
    {
      foreach (AffectionEntity statChanger in entities)
      {
        // The result depends only on the current affections, so two requests for one target
        // produce the same Mod values.
        Recalculate(AllActiveChangesOn(statChanger.Target), statChanger.Target);
        statChanger.isDestructed = true;
      }
    }

    private void Recalculate(ILookup<StatsMain, AffectionEntity> changes, IAffectable forTarget)
    {
      foreach (StatsMain stat in forTarget.MainStats.Keys)
      {
        // A lookup returns an empty sequence for a stat with no changes, so that stat sums to 0
        // and its Mod is reset to 0.
        float modifications = changes[stat].Sum(Changes(forTarget));

        switch (stat)
        {
          // These two never go below zero: a net change of -5 stores 0.
          case StatsMain.Evasion:
          case StatsMain.CritChance:
            forTarget.MainStats[stat].Mod = Math.Max(0, modifications);
            break;
          // HPInc feeds MaxHp, and both branches write the same HPInc plus MaxHp total into MaxHp,
          // so key order doesn't matter; HPInc's own Mod is not written here.
          case StatsMain.HPInc:
            forTarget.MainStats[StatsMain.MaxHp].Mod =
              modifications + changes[StatsMain.MaxHp].Sum(Changes(forTarget));
            break;
          case StatsMain.MaxHp:
            forTarget.MainStats[stat].Mod = modifications +
              (forTarget.MainStats.ContainsKey(StatsMain.HPInc) ? changes[StatsMain.HPInc].Sum(Changes(forTarget)) : 0);
            break;
          // The sum is measured against Base: with Base 1.0 and a sum of 1.2 the Mod becomes 0.2,
          // and a sum of 0 or less leaves Mod at 0.
          case StatsMain.AttackSpeed:
            forTarget.MainStats[stat].Mod =
              modifications > 0 ? modifications - forTarget.MainStats[stat].Base : 0;
            break;
          default:
            forTarget.MainStats[stat].Mod = modifications;
            break;
        }
      }
    }

    /// <summary>
    /// A percentage change scales the target's Base for that stat, so Base 200 with Value 0.1 adds
    /// 20; a flat change adds Value as it is.
    /// </summary>
    private static Func<AffectionEntity, float> Changes(IAffectable target) =>
      x => x.isPercentage
        ? target.MainStats[x.statChanged.Stat].Base * x.statChanged.Value
        : x.statChanged.Value;

    /// <summary>
    /// GetEntities fills the base class's Buffer instead of allocating a new array on each call.
    /// </summary>
    private ILookup<StatsMain, AffectionEntity> AllActiveChangesOn(IAffectable target) =>
      _statChangers.GetEntities(Buffer)
        .Where(x => x.Target == target)
        .DistinctUniques()
        .ToLookup(x => x.statChanged.Stat);
  }
  
  public static class CleanCodeExtensions
  {
    /// <summary>
    /// Non-unique changes all stay and stack. Unique ones are cut to a single entity per stat, the
    /// one FindMax picks by Value, so repeated unique sources don't add up.
    /// </summary>
    public static IEnumerable<AffectionEntity> DistinctUniques(this IEnumerable<AffectionEntity> statChanges)
    {
      foreach (IGrouping<bool, AffectionEntity> changes in statChanges.ByUniqueness())
      {
        if (changes.IsUnique())
        {
          foreach (AffectionEntity entity in changes.DistinctedWithMaxValue())
            yield return entity;
        }
        else
        {
          foreach (AffectionEntity entity in changes)
            yield return entity;
        }
      }
    }

    private static IEnumerable<IGrouping<bool, AffectionEntity>> ByUniqueness(this IEnumerable<AffectionEntity>
      statChanges) =>
      statChanges.GroupBy(x => x.isUnique);

    private static IEnumerable<AffectionEntity> DistinctedWithMaxValue(
      this IEnumerable<AffectionEntity> uniques) =>
      uniques.GroupBy(x => x.statChanged.Stat)
        .Select(g => g.FindMax(x => x.statChanged.Value));

    private static bool IsUnique(this IGrouping<bool, AffectionEntity> changes) => changes.Key;
  }
}
