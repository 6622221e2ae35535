/*
 * Two delegate shapes over the same four arguments: an effect, its Affections, an initiating
 * effect and the initiator's Affections.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.EffectProcessing.Infrastructure.Systems;

namespace Gameplay.EffectProcessing
{
    /// <summary>
    /// Returns a sequence of ProcessedEffect; an iterator implementation runs only when the result
    /// is enumerated.
    /// </summary>
    public delegate IEnumerable<ProcessedEffect> AffectFunc
    (
        EffectEntity self,
        Affections affections,
        EffectEntity initiator,
        Affections initiatorAffections
    );
    
    /// <summary>
    /// Takes the same arguments but answers only whether the prerequisites hold.
    /// </summary>
    public delegate bool PrerequisitesSatisfiedFunc
    (
        EffectEntity self,
        Affections affections,
        EffectEntity initiator,
        Affections initiatorAffections
    );
}
