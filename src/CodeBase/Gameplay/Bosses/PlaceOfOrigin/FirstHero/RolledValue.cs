/*
 * Boss-context component that stores an integer rolled value.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class RolledValue : Entitas.IComponent
    {
        public int Value;
    }
}
