/*
 * Boss-context component that holds an UnfairDiceConfig reference.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class UnfairDiceConfigComponent : Entitas.IComponent
    {
        public UnfairDiceConfig Value;
    }
}
