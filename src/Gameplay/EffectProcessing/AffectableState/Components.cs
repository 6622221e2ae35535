/*
 * Flag components with no data, for Game entities; SetStunStateSystem sets the stunned flag, and
 * both stun systems react to it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.EffectProcessing.AffectableState
{
  [Game]
  public class StunnedComponent : IComponent { }

  [Game]
  public class SilencedComponent : IComponent { }

  [Game]
  public class AttackBlockedComponent : IComponent { }

  [Game]
  public class EffectImmuneComponent : IComponent { }
}
