/*
 * Carries a killed monster's last damage source, fixed once constructed.
 */
using Gameplay.Combat.Attacks;

namespace Assets.CodeBase.Gameplay.Mechanics.Events {
  public class MonsterKilledArgs {
    public readonly LastDamageSource LastDamageSource;
    public MonsterKilledArgs(LastDamageSource lastDamageSource) => LastDamageSource = lastDamageSource;
  }
}
