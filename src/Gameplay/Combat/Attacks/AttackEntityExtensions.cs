/*
 * Adds an Id component to an attack entity, taking the value from Identifiers.Next for the Attack
 * identity.
 */
using static Assets.CodeBase.Common.Game;
using Gameplay.Combat.Attacks.Systems;
using Infrastructure.Identifiers;
using Sirenix.Utilities;

namespace Gameplay.Combat.Attacks {
  public static class AttackEntityExtensions {
    public static AttackEntity WithNewId(this AttackEntity entity) => 
      entity.AddId(Identifiers.Next(Identity.Attack));
  }
}
