/*
 * Chooses the spider boss's next ability node and reports which elemental leg that node uses.
 * While the conductor is in Ability1, Ability2, Ability3 or Disabled, GenerateNext returns null.
 * Otherwise it continues the current sequence, or starts a new one. A new sequence prefers a
 * satisfied trigger entry, then with WaveStompChance a non-attack entry, and otherwise an entry
 * tied to the least damaged leg. Most choices are reported through Chosen. The leg damage counters
 * reset when a sequence reaches its final node or is interrupted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using Mechanics;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class ElementSpiderAbilitySequenceGenerator : AbilitySequenceGenerator
  {
    /// <summary>
    /// The same list instance that ElementSpiderBehaviour holds, so resets here and the visuals
    /// there act on the same counters.
    /// </summary>
    private readonly List<SpiderLegDamageCounter> _legDamageCounters;
    /// <summary>
    /// If every leg's total is at or below this value, the pick ignores damage and takes any ready
    /// entry.
    /// </summary>
    private readonly float _legBanDamageThreshold;
    /// <summary>
    /// Raised with the leg of a newly started entry, or ElementalLeg.None for a stomp or an entry
    /// with no leg data. Trigger entries do not raise it.
    /// </summary>
    public Action<ElementalLeg> Chosen;
    private readonly EnemyConductor _spiderConductor;
    /// <summary>
    /// Compared with a uniform roll in 0..1, so 0.15 starts a stomp on roughly 15% of fresh picks.
    /// </summary>
    private float _waveStompChance;


    public ElementSpiderAbilitySequenceGenerator(List<SpiderLegDamageCounter> legDamageCounters, float legBanDamageThreshold, float waveStompChance, EnemyConductor spiderConductor)
    {
      _waveStompChance = waveStompChance;
      _spiderConductor = spiderConductor;
      _legBanDamageThreshold = legBanDamageThreshold;
      _legDamageCounters = legDamageCounters;
    }

    protected override AbilityNode GenerateNext()
    {
      // Returning null while an ability plays keeps a new node from being queued on top of it.
      if (_spiderConductor.IsInState(EnemyState.Ability1) ||
          _spiderConductor.IsInState(EnemyState.Ability2) ||
          _spiderConductor.IsInState(EnemyState.Ability3) ||
          _spiderConductor.IsInState(EnemyState.Disabled))
        return null;

      if (History.Count == 0)
        return TriggerOrChosenEntry();

      AbilityNode lastInHistory = LastInHistory;
      // A non-final last node means a sequence is still running, so the sequence continues instead
      // of starting a new entry.
      if (!lastInHistory.IsFinal)
        return NextReadyNode(lastInHistory, History);

      return TriggerOrChosenEntry();
    }

    private AbilityNode TriggerOrChosenEntry()
    {
      // Trigger entries take priority over both the stomp roll and the leg choice.
      SequenceNode spiderTriggerEntry = RandomSatisfiedTriggerEntry();
      return spiderTriggerEntry != null 
        ? spiderTriggerEntry : 
        StompOrLessDamagedLegEntry();
    }

    private AbilityNode StompOrLessDamagedLegEntry()
    {
      if (InstantRandom.Range(0f, 1f) <= _waveStompChance)
        return RandomStompNode();

      return LessDamagedLegEntryOrRandom();
    }

    protected override AbilityNode NextReadyNode(AbilityNode lastInHistory, List<AbilityNode> history)
    {
      var nextNode = base.NextReadyNode(lastInHistory, history);

      // Counting stops when a leg is chosen and resumes only on reset. Resetting at the final node
      // means damage dealt between sequences decides the next leg.
      if (nextNode.IsFinal)
        ResetDamageCounters();
      
      return nextNode;
    }

    public override void Interrupt()
    {
      base.Interrupt();
      // The pause spaces out the next pick. The reset keeps damage from the interrupted sequence
      // out of the next leg choice.
      CreateBossEntity.AsAbilitySequencePause(1f);
      ResetDamageCounters();
    }

    private void ResetDamageCounters()
    {
      _legDamageCounters.ForEach(x => x.ResetCount());
      Debug.Log("<color=red> RESET " + string.Join("| ", _legDamageCounters.Select(x => x.TotalDamageFormatted)) + " </color>");
    }

    private AbilityNode RandomStompNode()
    {
      // Any enabled, ready entry that is not an AttackNode counts as a stomp. If none exists, the
      // leg-based choice is used instead.
      var stompNode = BaseSequenceNodes
        .Where(x => !x.Disabled && x.IsEntry && x.IsReady(History) && x is not AttackNode)
        .PickRandom();

      if (stompNode != null)
      {
        Chosen?.Invoke(ElementalLeg.None);
        return stompNode;
      }
      return LessDamagedLegEntryOrRandom();
    }

    private AbilityNode LessDamagedLegEntryOrRandom()
    {
      Debug.Log("<color=yellow>" +  string.Join("| ", _legDamageCounters.Select(x => x.TotalDamageFormatted)) + " </color>");
      // Example with threshold 100: totals 40, 90 and 100 all pass, so any entry is picked. A
      // total of 120 switches to the least damaged leg. An empty counter list also passes.
      if (_legDamageCounters.All(x => x.TotalDamage <= _legBanDamageThreshold))
      {
        var randomBaseSequenceEntry = RandomBaseSequenceEntry();
        ReportChosenLeg(randomBaseSequenceEntry);
        return randomBaseSequenceEntry;
      }

      ElementalLeg chosenLeg = LessDamagedLeg();
      // The leg is reported before the lookup, so it is reported even when no ready entry exists
      // for it and null is returned.
      Chosen?.Invoke(chosenLeg);
      return RandomBaseSequenceEntryByLeg(chosenLeg);
    }

    private void ReportChosenLeg(SequenceNode entry)
    {
      if (entry == null) return;

      // Only the first custom data item is read. If that item is not SpiderNodeCustomData, the
      // reported leg is None.
      ElementalLeg? data = entry
        .CustomData?
        .Select(d => d as SpiderNodeCustomData)
        .FirstOrDefault()?.Leg;

      ElementalLeg chosenLeg = data ?? ElementalLeg.None;
      Chosen?.Invoke(chosenLeg);
    }

    /// <summary>
    /// Shuffling before FindMin keeps list order from deciding between legs with equal totals.
    /// </summary>
    private ElementalLeg LessDamagedLeg() =>
      EnsureRandomLegWhenEquallyDamaged().FindMin(x => x.TotalDamage).Leg;

    private IList<SpiderLegDamageCounter> EnsureRandomLegWhenEquallyDamaged() =>
      _legDamageCounters.Shuffle();

    /// <summary>
    /// An entry qualifies only if some custom data item is SpiderNodeCustomData with exactly this
    /// leg.
    /// </summary>
    private SequenceNode RandomBaseSequenceEntryByLeg(ElementalLeg leg) => BaseSequenceNodes
      .Where(x => !x.Disabled &&
                  x.IsEntry &&
                  x.IsReady(History) &&
                  x.CustomData?.Find(d => d is SpiderNodeCustomData spider && spider.Leg == leg) != null)
      .PickRandom();
  }
}
