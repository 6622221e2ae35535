/*
 * Boss-context component that carries a ParryHintData as a request.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class FistHeroParryHintRequest : Entitas.IComponent
    {
        public ParryHintData Value;
    }
}
