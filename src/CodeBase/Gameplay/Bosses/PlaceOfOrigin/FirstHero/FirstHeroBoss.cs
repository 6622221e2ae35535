/*
 * Unique Game-context flag: at most one entity carries it, and the context exposes that entity as
 * firstHeroBossEntity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Game, Unique]
    public class FirstHeroBoss : IComponent
    {
    }
}
