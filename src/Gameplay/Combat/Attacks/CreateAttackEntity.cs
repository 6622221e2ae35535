/*
 * Creates a new entity with no components in the shared attack context.
 */
using Assets.CodeBase.Common.Extensions;

namespace Gameplay.Combat.Attacks {
  public class CreateAttackEntity {
    public static AttackEntity Empty() => 
      Contexts.sharedInstance.attack.CreateEntity();
  }
}
