/*
 * Holds two Boss-context components: an artifact's integer id and its FirstHeroArtifactId value.
 * The id is a primary entity index, so a lookup by one id value returns a single entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class ArtifactId: IComponent
    {
        [PrimaryEntityIndex]
        public int Value;
    }

    [Boss]
    public class FirstHeroArtifactComponent : Entitas.IComponent
    {
        public FirstHeroArtifactId Value;
    }
}
