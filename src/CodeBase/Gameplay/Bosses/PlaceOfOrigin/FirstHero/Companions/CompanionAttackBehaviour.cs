/*
 * Spawns a physical fast-strike attack at the first hero boss's current position, credited to this
 * controller's Player, each time CreateAttack is invoked. Damage comes from AttackSettings, and
 * its effects are copied only when the list is non-empty.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.BehaviourModules.Common;
using Common.Extensions;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using JetBrains.Annotations;
using Mechanics;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
  public class CompanionAttackBehaviour : ControllerBase
  {
    public AttackSettings AttackSettings;

    [UsedImplicitly]
    public void CreateAttack()
    {
      GameEntity boss = StaticCleaners.GameContext()
                                      .firstHeroBossEntity;

      // Stop here when the boss entity is not enabled or its appearance object is gone, because
      // the spawn position is read from that transform.
      if (boss.IsSafeEnabled() == false
          || boss.Appearance.IsDestroyedOrNull())
      {
        return;
      }

      CreateAttackEntity.Empty()
             .WithNewId()
             .AddProducer(Player)
             .AddWorldPosition(boss.Appearance.transform.position)
             .AddDamage(AttackSettings.Damage)
             .AddElement(Element.Physical)
             .AddOrigin(DamageOrigin.FastStrike)
             .Do(x =>
             {
               x.ReplaceEffects(AttackSettings.Effects);
             }, !AttackSettings.Effects.IsNullOrEmpty())
             .With(x => x.isSimpleAttack = true)
             .With(x => x.isPlayerAttack = true);
    }
  }
}
