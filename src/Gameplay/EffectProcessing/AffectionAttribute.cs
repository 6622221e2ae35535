/*
 * Marks component types as members of the context named "Affection".
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.EffectProcessing
{
    public sealed class AffectionAttribute : ContextAttribute
    {
        public AffectionAttribute() : base(nameof(Affection)) { }

    }
}
