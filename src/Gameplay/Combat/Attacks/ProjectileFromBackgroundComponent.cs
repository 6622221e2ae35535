/*
 * Attack-context component holding one ProjectileFromBackground reference from the projectile
 * views namespace.
 */
using CodeBase.Gameplay.Projectiles.Views;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  public class ProjectileFromBackgroundComponent : IComponent
  {
    public ProjectileFromBackground Value;
  }
}
