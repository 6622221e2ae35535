/*
 * Pairs a spell's quick-slot placement with its per-effect display data, whose list starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Mechanics.Skills.Metadata
{
    [Serializable]
    public class SpellMetadata
    {
        public QuickSlotPlacement QuickSlotPlacement;
        public List<EffectMetadata> EffectsMetadata = new();
    }
}
