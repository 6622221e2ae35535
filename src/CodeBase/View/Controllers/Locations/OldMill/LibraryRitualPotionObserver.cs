/*
 * Reports, through a promise, which ritual potion effects landed on which participant. Once
 * activated, it watches a group of applied, permanent, targeted effects. Whenever the group's
 * collector gathers anything, the whole group is rescanned and each expected effect on the hero,
 * the raven or the untransformed is recorded as a participant and effect pair. When as many pairs
 * are recorded as there are correct ones, the promise resolves with whether the two sets are
 * equal, and observing stops. The owner must call Observe each frame, and CleanUp resets
 * everything so Activate can start over.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;
using RSG;

namespace CodeBase.View.Controllers.Locations.OldMill {
  public class LibraryRitualPotionObserver {
    private IGroup<EffectEntity> _statusEffects;
    
    private ICollector<EffectEntity> _collector;

    private readonly HashSet<RitualPotionAffection> _activePotionAffections = new();
    private readonly MinionController _raven;
    private readonly MinionController _untransformed;
    private readonly HashSet<RitualPotionAffection> _correctPotionAffections;
    private Promise<bool> _allAffectedPromise;

    public bool Activated { get; private set; }

    private readonly List<EffectTypeId> _expectedEffects;
    private readonly EffectContext _effectContext;

    public LibraryRitualPotionObserver(EffectContext effectContext, MinionController raven, MinionController untransformed, List<RitualPotionAffection> correctPotionAffections) {
      _effectContext = effectContext;
      _untransformed = untransformed;
      _raven = raven;
      _correctPotionAffections = new HashSet<RitualPotionAffection>(correctPotionAffections);
      // Only effects whose type appears in the correct list are recorded; other effects on the
      // same targets are ignored.
      _expectedEffects = correctPotionAffections.Select(x => x.EffectTypeId).ToList();
    }

    public IPromise<bool> Activate() {
      // Repeated calls return the pending promise rather than building a second group and
      // collector.
      if (_allAffectedPromise != null)
        return _allAffectedPromise;
      
      _activePotionAffections.Clear();
      _allAffectedPromise = new Promise<bool>();
      
      _statusEffects = _effectContext.GetGroup(EffectMatcher
        .AllOf(
          EffectMatcher.AppliedEffect,
          EffectMatcher.Prototype,
          EffectMatcher.Target,
          EffectMatcher.Permanent));
      
      _collector = _statusEffects.CreateCollector();
      Activated = true;
      return _allAffectedPromise;
    }

    public void Observe() {
      if (!Activated)
        return;
      if (_collector == null)
        return;
      if (_collector.count > 0)
        CheckEffectsOnTargets();
      // Cleared after each pass, so the next check runs only on fresh changes.
      _collector?.ClearCollectedEntities();
    }

    private void CheckEffectsOnTargets() {
      if (!Activated)
        return;
      
      WatchExpectedEffects();

      CheckFinished();
    }

    private void WatchExpectedEffects() {
      foreach (var entity in _statusEffects) {
        if (_expectedEffects.Contains(entity.Prototype)) {
          if (entity.Target == Player.Get) {
            _activePotionAffections.Add(new RitualPotionAffection(LibraryRitualParticipant.Hero, entity.Prototype));
          }

          if (entity.Target == _raven.Monster) {
            _activePotionAffections.Add(new RitualPotionAffection(LibraryRitualParticipant.Raven, entity.Prototype));
          }

          if (entity.Target == _untransformed.Monster) {
            _activePotionAffections.Add(new RitualPotionAffection(LibraryRitualParticipant.Untransformed, entity.Prototype));
          }
        }
      }
    }

    private void CheckFinished() {
      // Wrong pairs count toward finishing too: with correct pairs (Hero,A), (Raven,B) and
      // (Untransformed,C), recording (Hero,A), (Raven,C) and (Untransformed,B) reaches three and
      // resolves false.
      if (_activePotionAffections.Count >= _correctPotionAffections.Count)
        Finish();
    }

    private void Finish() {
      _allAffectedPromise.Resolve(_activePotionAffections.SetEquals(_correctPotionAffections));
      Activated = false;
    }

    public void CleanUp() {
      Activated = false;
      _collector?.ClearCollectedEntities();
      _collector?.Deactivate();
      _activePotionAffections?.Clear();
      // Nulling the promise lets a later Activate create a new one.
      _allAffectedPromise = null;
      _collector = null;
      _statusEffects = null;
    }
  }
}
