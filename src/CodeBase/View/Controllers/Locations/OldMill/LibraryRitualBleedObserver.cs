/*
 * This tracks the order in which a blood damage-over-time effect first lands on three ritual
 * participants (the player, the raven minion and the untransformed minion) and compares it with a
 * configured order. Activate builds an Entitas group of applied effects with kind and target, plus
 * a collector on that group. Observe, called by the owner, rescans the group whenever the
 * collector has gathered anything. Once as many participants are recorded as the correct order
 * holds, observation stops. BleedsAppliedInCorrectOrder then reports whether the two sequences
 * match, and CleanUp deactivates the collector and drops the group.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;

namespace CodeBase.View.Controllers.Locations.OldMill
{
    public class LibraryRitualBleedObserver
    {
        private readonly EffectContext _effectContext;
        private IGroup<EffectEntity> _statusEffects;
        private ICollector<EffectEntity> _collector;
        private MinionController _raven;
        private MinionController _untransformed;
        private List<LibraryRitualParticipant> _correctBleedOrder;
        /// <summary>
        /// Each participant appears at most once, in the order its first bleed was seen.
        /// </summary>
        private List<LibraryRitualParticipant> _activeBleedOrder = new List<LibraryRitualParticipant>();
        public bool Activated { get; private set; }

        public LibraryRitualBleedObserver(EffectContext effectContext, MinionController raven,
            MinionController untransformed, List<LibraryRitualParticipant> bleedOrder)
        {
            _correctBleedOrder = bleedOrder;
            _untransformed = untransformed;
            _raven = raven;
            _effectContext = effectContext;
        }

        public void Observe()
        {
            if (!Activated || _collector == null)
                return;

            // The collector only signals that the group changed; the check itself reads the whole
            // group, not just the collected entities.
            if (_collector.count > 0)
                CheckEffectsOnTargets();

            _collector?.ClearCollectedEntities();
        }

        private void CheckEffectsOnTargets()
        {
            if (_activeBleedOrder.Count >= _correctBleedOrder.Count)
                return;

            // Within one scan, the order follows the group's enumeration order rather than when
            // each effect was applied.
            foreach (var entity in _statusEffects)
                if (entity.Kind == EffectKind.BloodDot)
                {
                    if (ReferenceEquals(entity.Target, Assets.CodeBase.Gameplay.Player.Get) &&
                        !_activeBleedOrder.Contains(LibraryRitualParticipant.Hero))
                        _activeBleedOrder.Add(LibraryRitualParticipant.Hero);

                    if (ReferenceEquals(entity.Target, _raven.Monster) &&
                        !_activeBleedOrder.Contains(LibraryRitualParticipant.Raven))
                        _activeBleedOrder.Add(LibraryRitualParticipant.Raven);

                    if (ReferenceEquals(entity.Target, _untransformed.Monster) &&
                        !_activeBleedOrder.Contains(LibraryRitualParticipant.Untransformed))
                        _activeBleedOrder.Add(LibraryRitualParticipant.Untransformed);
                }

            // Example: with a correct order of three, the third distinct participant recorded
            // turns Activated off, so later Observe calls return immediately.
            if (_activeBleedOrder.Count >= _correctBleedOrder.Count)
                Activated = false;
        }

        public bool BleedsAppliedInCorrectOrder()
        {
            // A null or empty configured order never counts as correct, even though an empty
            // recorded list would otherwise equal it.
            if (_correctBleedOrder.IsNullOrEmpty())
                return false;

            return _activeBleedOrder.SequenceEqual(_correctBleedOrder);
        }

        public void Activate()
        {
            Activated = true;
            _statusEffects = _effectContext.GetGroup(
                EffectMatcher.AllOf(EffectMatcher.AppliedEffect, EffectMatcher.Prototype, EffectMatcher.Kind,
                    EffectMatcher.Target));
            _collector = _statusEffects.CreateCollector();
        }

        public void CleanUp()
        {
            Activated = false;
            _collector?.ClearCollectedEntities();
            _collector?.Deactivate();
            _collector = null;
            _statusEffects = null;
        }
    }
}
