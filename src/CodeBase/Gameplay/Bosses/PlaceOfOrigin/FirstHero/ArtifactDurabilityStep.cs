/*
 * Boss-context Entitas component that stores a float used as the artifact durability step.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class ArtifactDurabilityStep : Entitas.IComponent
    {
        public float Value;
    }
}
