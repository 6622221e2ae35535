/*
 * Groups the shared boss and ally ability systems into one Entitas feature. Each system is built
 * through the injected factory, and all of them run in the order they are added. Several systems
 * come in start/end pairs, and each ally variant is added next to its boss counterpart. Changing
 * the order can change which system sees an entity's flags first within a frame.
 */
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Bosses.Common.Systems;
using CodeBase.Gameplay.Bosses.Common.Systems.Allies;
using CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Systems;
using Infrastructure.Injection.Systems;
using Gameplay.Bosses.Common.Systems;
using Gameplay.DirectedAttacks.Systems;

namespace Gameplay.Bosses.Common
{
    public class BossCommonFeature : Feature
    {
        public BossCommonFeature(ISystemFactory systems)
        {
            // The setup system is added before the system that runs beamed attacks, so the setup
            // runs first in every frame.
            Add(systems.Create<SetupBeamedAttackSystem>());
            Add(systems.Create<BeamedAttackSystem>());
            Add(systems.Create<DirectedAttackFeature>());
            // Casts that have no duration start here, and EndCastingSystem is added right after
            // them, so both run in the same execution pass.
            Add(systems.Create<StartNoDurationCastAbilitySystem>());
            Add(systems.Create<EndCastingSystem>());
            Add(systems.Create<CastForDurationAbilitySystem>());
            Add(systems.Create<ThrowProjectilesSystem>());
            Add(systems.Create<AttackAbilitySystem>());
            Add(systems.Create<ShootingAttackAbilitySystem>());
            Add(systems.Create<ApplyEffectAbilitySystem>());
            Add(systems.Create<AllyAttackAbilitySystem>());
            Add(systems.Create<AllyCastForDurationAbilitySystem>());
            Add(systems.Create<AllyThrowCustomProjectilesSystem>());
            Add(systems.Create<AllySpawnOnCastPointAbilitySystem>());
            Add(systems.Create<AllySpawnWithoutCastPointAbilitySystem>());
            Add(systems.Create<AllyApplyEffectOnAbilitySystem>());
            Add(systems.Create<AllyApplyEffectOnAllySystem>());
            Add(systems.Create<AllyStartNoDurationCastAbilitySystem>());
            Add(systems.Create<AllyEndCastingSystem>());
            // Effect emission starts and ends in separate systems, and the ally pair follows in
            // the same start-then-end order.
            Add(systems.Create<StartEmitEffectsAbilitySystem>());
            Add(systems.Create<EndEmitEffectsAbilitySystem>());
            Add(systems.Create<AllyStartEmitEffectsAbilitySystem>());
            Add(systems.Create<AllyEndEmitEffectsAbilitySystem>());
            Add(systems.Create<PlayAbilitySystem>());
            Add(systems.Create<AllyPlayAbilitySystem>());
            Add(systems.Create<TeleportAbilitySystem>());
            // StartSummonSystem runs before SummonSystem, which is the only system here built with
            // an extra constructor argument, the enemy repository.
            Add(systems.Create<StartSummonSystem>());
            Add(systems.Create<SummonSystem>(Repo.Enemies));
            Add(systems.Create<SpawnOnCastPointAbilitySystem>());
            Add(systems.Create<SpawnWithoutCastPointAbilitySystem>());
            Add(systems.Create<ThrowObjectsOnCastPointAbilitySystem>());
            Add(systems.Create<ThrowObjectsWithoutCastPointAbilitySystem>());
            Add(systems.Create<ApplyEffectOnCastPointAbilitySystem>());
            Add(systems.Create<ApplyEffectOnAbilitySystem>());
            Add(systems.Create<ApplyEffectOnAllySystem>());
            Add(systems.Create<ThrowCustomProjectilesSystem>());
        }
    }
}
