/*
 * Entitas component in the Game, Boss and Attack contexts holding a list of EffectDescription
 * entries.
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
  public class Effects : IComponent
  {
    public List<EffectDescription> Value;
  }
}
