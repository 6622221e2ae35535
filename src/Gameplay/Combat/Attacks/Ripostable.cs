/*
 * Game and Attack context component holding one IRipostable implementation.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Game]
  [Attack]
  public class Ripostable : IComponent
  {
    public IRipostable Value;
  }
}
