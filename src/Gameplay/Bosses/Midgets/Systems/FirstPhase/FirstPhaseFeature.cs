/*
 * Registers the midget boss's first-phase systems in one Feature, which runs them in the order
 * they are added. Setup runs first and creates the setup entity and ability entities that the
 * later systems read. Next come the sacrifice chain (summon, reset, pick target, attack, damage,
 * bubble-triggered fireball), then the pike attack, then last-hit handling and the enhanced pike
 * setup. Last-hit cleanup is added last.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems;
using Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.EnhancedPikeAttack;
using Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.LastHit;
using Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.PikeAttack;
using Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase
{
  public sealed class FirstPhaseFeature : Feature
  {
    public FirstPhaseFeature(ISystemFactory systems)
    {
      // Must come before the ability systems so that a boss finished in this pass already has its
      // setup entity and abilities when they run.
      Add(systems.Create<SetupMidgetBossFirstPhase>());

      Add(systems.Create<SummonSacrificesSystem>(Repo.Enemies));
      Add(systems.Create<ResetCancelledAttacksOnNewSummon>());
      // The 0.3 is the interval passed to ChooseSacrificeTargetSystem, so the boss's sacrifice
      // target is re-picked at that rate rather than on every execution.
      Add(systems.Create<ChooseSacrificeTargetSystem>(0.3f));
      Add(systems.Create<PerformSacrificialAttackSystem>());
      Add(systems.Create<DamageSacrificeTargetSystem>());
      Add(systems.Create<BringDownFireballOnBubbleHitTriggerSystem>(Game.Camera));

      Add(systems.Create<PikeAttackSystem>());
      Add(systems.Create<SetupPikeAttackSystem>());
      
      Add(systems.Create<LastHitSystem>());
      Add(systems.Create<SpawnBloodPoolOnBossLastHitSystem>());
      
      Add(systems.Create<SetupEnhancedPikeAttackSystem>());

      // Added after LastHitSystem and SpawnBloodPoolOnBossLastHitSystem, so both run before it
      // within each pass.
      Add(systems.Create<CleanupLastHitsSystem>());
    }
  }
}
