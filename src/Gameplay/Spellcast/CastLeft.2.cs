/*
 * Remaining cast time; CastDurationSystem subtracts frame time and removes it at zero.
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
    [Game, Boss]
    public class CastLeft : Entitas.IComponent
    {
      public float Value;
    }
}
