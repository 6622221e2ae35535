/*
 * Effect-context component with an integer link value, indexed so that every entity sharing a
 * value can be found.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Effect]
    public class ArtifactLink : Entitas.IComponent
    {
        [EntityIndex]
        public int Value;
    }
}
