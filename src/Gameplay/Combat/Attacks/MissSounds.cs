/*
 * Attack-context component holding a list of Unity AudioClip assets.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class MissSounds : IComponent
  {
    public List<AudioClip> Value;
  }
}
