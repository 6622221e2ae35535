using CodeBase.Gameplay.Combat.Systems;
using CodeBase.Gameplay.EffectProcessing.StatusEffects.View.Systems;
using Common.Timers.Cooldowns;
using Gameplay.Combat.Attacks;
using Gameplay.Combat.Attacks.Systems;
using Gameplay.Combat.LockTarget;
using Gameplay.Combat.Parry;
using Gameplay.Combat.Systems;
using Gameplay.EffectProcessing.Affection.StatChanges;
using Gameplay.EffectProcessing.Affection.StateChanges.UndoStateChange;
using Gameplay.EffectProcessing.Affection.Systems;
using Gameplay.EffectProcessing.Infrastructure;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.EffectProcessing.StatusEffects.Lifetime.Systems;
using Gameplay.Skills;
using Infrastructure.Injection.Systems;

namespace Gameplay.Combat
{
	/// <summary>
	/// Systems run in the order their components flow: input and parry windows, attacks, effects
	/// and their affections, statuses ended, and the damage entities the affections make.
	/// Affected flags are reset last, after every reader of the frame.
	/// </summary>
	public sealed class CombatFeature : Feature
	{
		public CombatFeature(ISystemFactory systems)
		{
			Add(systems.Create<CooldownFeature>());
			Add(systems.Create<LockTargetFeature>());
			Add(systems.Create<ParryWindowFeature>());
			Add(systems.Create<AttackFeature>());
			Add(systems.Create<PlayMissSoundSystem>());
			Add(systems.Create<ShowParryIndicatorSystem>());

			// Effects made this frame (periodic ticks, the dodge penalty) are processed into
			// affections, and the affections into damage entities.
			Add(systems.Create<RadianceDotPenaltyOnDodge>());
			Add(systems.Create<ProcessPeriodicStatusEffects>());
			Add(systems.Create<EffectsInfrastructureFeature>());
			Add(systems.Create<VibranceSpellFeature>());
			// Statuses ended this frame finish their affections before the results systems
			// recount stats and states from the live ones, then are destructed.
			Add(systems.Create<UnapplyExpiredEffects>());
			Add(systems.Create<UnapplyEffectsOnDeadTargets>());
			Add(systems.Create<UndoStatChangingStatusEffects>());
			Add(systems.Create<UndoStateEffectsFeature>());
			Add(systems.Create<DestructUnappliedEffects>());
			Add(systems.Create<ProcessEffectsResultsFeature>());

			// Damage is reduced before it is dealt, and shown and heard as dealt.
			Add(systems.Create<ReduceDamageByStatsSystem>());
			Add(systems.Create<ApplyDamageSystem>());
			Add(systems.Create<ShowDamageTextSystem>());
			Add(systems.Create<PlayHitSoundSystem>());
			Add(systems.Create<ShakeCameraOnStrongHitsSystem>());
			Add(systems.Create<ItemDurabilityOnAttackSystem>());

			Add(systems.Create<UpdateHeroBuildupDisplaySystem>());
			Add(systems.Create<RemoveUnappliedBuildupDisplaySystem>());

			Add(systems.Create<ResetAffectedSystem>());
		}
	}
}
