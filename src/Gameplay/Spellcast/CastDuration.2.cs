/*
 * Float component generated for the Game and Boss contexts, per its attributes.
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
    [Game, Boss]
    public class CastDuration : Entitas.IComponent
    {
      public float Value;
    }
}
