/*
 * Boss-context flag component, set by FirstHeroBehaviour on the ability entity it gives a
 * cooldown.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Boss]
    public class SolutionResolveAbility : Entitas.IComponent
    {
    }
}
