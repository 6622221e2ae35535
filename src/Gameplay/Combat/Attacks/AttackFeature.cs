/*
 * Collects the attack pipeline into one Entitas feature, with each system built by the injected
 * factory so its dependencies are supplied. Entitas runs a feature's systems in the order they are
 * added, and this order follows an attack through its stages. Parry timers and contact checks come
 * first, then projectile repelling and the cursor and hit-modifier systems. After that the attack
 * is marked ready to hit and its target is resolved, stagger and riposte are handled, and damage,
 * effects, projectiles and final cleanup follow.
 */
using CodeBase.Gameplay.Combat.Attacks.Systems;
using CodeBase.Gameplay.Combat.Systems;
using Gameplay.Combat.Attacks.Systems;
using Gameplay.Combat.Parry.Systems;
using Gameplay.Combat.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.Combat.Attacks {
  public sealed class AttackFeature : Feature {
    public AttackFeature(ISystemFactory systems) {
      Add(systems.Create<StartParryCheckTimerSystem>());
      Add(systems.Create<ParryCheckTimerSystem>());
      Add(systems.Create<FinishParryCheckTimerSystem>());

      // Contacts are refreshed here, before ParryAttackSystem reads them in the same pass.
      Add(systems.Create<CheckHitCatcherContactsSystem>());
      Add(systems.Create<ParryAttackSystem>());
      Add(systems.Create<PlayParryFxSystem>());
      Add(systems.Create<ReduceParryTargetStamina>());

      Add(systems.Create<RepelProjectilesFromBackgroundSystem>());

      Add(systems.Create<ShowNextHitModifierOnCursorSystem>());
      Add(systems.Create<ShowReversalChargeCursor>());
      // Runs before MarkAttackReadyToHit and DealAttackDamage, so a converted riposte has lost its
      // delay and its simple flag before those systems look at it.
      Add(systems.Create<ChangeToRiposteOnStaggeredTargetSystem>());
      Add(systems.Create<ApplyNextStrongHitModifierSystem>());
      Add(systems.Create<HideNextHitModifierCursorSystem>());
      
      // Runs ahead of the ReadyToHit reactions below, so an attack it marks is resolved in the
      // same pass.
      Add(systems.Create<MarkAttackReadyToHitSystem>());
      Add(systems.Create<ApplyGuaranteedAttackEffectsSystem>());
      Add(systems.Create<AttackHitSystem>());
      Add(systems.Create<PlayAttackImpactSystem>());

      Add(systems.Create<StaggerOnZeroStaminaSystem>());
      Add(systems.Create<StartWatchRiposteSystem>());
      Add(systems.Create<EndWatchRiposteSystem>());
      Add(systems.Create<StartRiposteSwingSystem>());
      Add(systems.Create<DealRiposteDamageOnAnimationReadySystem>());

      Add(systems.Create<AnimateEnemyStrikeSystem>());
      Add(systems.Create<DealAttackDamageSystem>());
      Add(systems.Create<ApplyAttackEffectsSystem>());
      Add(systems.Create<CreateAttackProjectileSystem>());
      Add(systems.Create<ApplyStatusReversalEffectsSystem>());
      // Runs last of the systems that react to DealtDamage.
      Add(systems.Create<FinalizeSuccessfulAttacksSystem>());
    }
  }
}
