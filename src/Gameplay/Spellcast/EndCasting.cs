/*
 * Field-less flag component that its attribute limits to the Game context.
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
    [Game]
    public class EndCasting : Entitas.IComponent { }
}
