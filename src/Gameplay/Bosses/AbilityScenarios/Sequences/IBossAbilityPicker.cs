/*
 * Chooses a boss's next ability from a set of BossEntity abilities once Initialize has bound it to
 * an AbilitySequenceGraph and an owner. It also scales durations by a modifier, can be paused or
 * unpaused, and checks parallel abilities separately.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;

namespace Gameplay.Bosses.AbilityScenarios.Sequences
{
    public interface IBossAbilityPicker
    {
        void ChooseNextAbility(IEnumerable<BossEntity> abilities);
        void Initialize(AbilitySequenceGraph abilitySequenceGraph, IAffectable owner);

        /// <summary>
        /// This overload also takes an IAbilitySequenceGenerator, so a caller can supply the
        /// generator instead of leaving it to the picker.
        /// </summary>
        void Initialize(AbilitySequenceGraph abilitySequenceGraph, IAbilitySequenceGenerator generator,
            IAffectable owner);

        void SetDurationModifier(float modifier);

        /// <summary>
        /// Used when boss becomes unreachable
        /// </summary>
        void Interrupt();
        void Pause();
        void Unpause();
        void CheckNextParallelAbility(IEnumerable<BossEntity> abilities);
    }
}
