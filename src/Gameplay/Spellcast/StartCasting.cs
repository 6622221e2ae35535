/*
 * Field-less flag component generated only for the Game context, per its attribute.
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
    [Game]
    public class StartCasting : Entitas.IComponent { }
}
