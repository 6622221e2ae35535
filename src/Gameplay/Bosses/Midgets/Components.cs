/*
 * Declares the Midget boss's Entitas components: flags for the boss, its abilities and its
 * summons, plus value components for its setup, summon types, sacrifice target and the counters
 * and caps that second-phase systems read and update.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Entitas;
using Gameplay.Bosses.Midgets.Behaviours;

namespace Gameplay.Bosses.Midgets
{
	[Game] public class MidgetBoss : IComponent { }
	/// <summary>
	/// Entitas drops the Component suffix, so this is reached as MidgetBossSetup, as in
	/// BossMatcher.MidgetBossSetup and entity.MidgetBossSetup.
	/// </summary>
	[Boss] public class MidgetBossSetupComponent : IComponent { public MidgetBossSetup Value; }
	[Boss] public class ProjectileReadyToFall : IComponent { }
	[Boss] public class CancelAttackChance : IComponent { public float Value; }
	[Boss] public class MinionSummonAbility : IComponent { }
	[Boss] public class DevastateAbility : IComponent { }
	[Boss] public class PikeAttackAbility : IComponent { }
	[Boss] public class EnhancedPikeAttackAbility : IComponent { }
	[Boss] public class SacrificeAttackAbility : IComponent { }
	[Boss] public class SummonTypeIds : IComponent { public MonsterTypeId[] Value; }
	[Boss] public class BloodPool : IComponent { }
	[Game] public class ActiveSacrificeTarget : IComponent { public IGameMonster Value; }
	[Game] public class Summon : IComponent { }
	[Game] public class PlacedLastHit : IComponent { }
	[Game] public class FailedLastHits : IComponent { public int Value; }
	/// <summary>
	/// Starts at 0 on the vessel container entity and grows by the size of each batch of killed
	/// BossAdd entities.
	/// </summary>
	[Boss] public class KilledVessels : IComponent { public int Value; }
	[Boss] public class CancelledAttacks : IComponent { public int Value; }
	[Boss] public class MaxCancelledAttacks : IComponent { public int Value; }
	[Game] public class TransfusionCapHpPercents : IComponent { public float Value; }
	[Game] public class TransfusingHealth : IComponent { }
}
