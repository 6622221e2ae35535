/*
 * Game, Boss and Attack context component holding its own list of EffectDescription entries,
 * separate from Effects.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing;

namespace Gameplay.Combat.Attacks
{
  [Game]
  [Boss]
  [Attack]
  public class GuaranteedEffects : IComponent
  {
    public List<EffectDescription> Value;
  }
}
