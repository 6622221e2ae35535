/*
 * Boss-context Entitas component that stores an artifact's durability as a float.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class ArtifactDurability : Entitas.IComponent
    {
        public float Value;
    }
}
