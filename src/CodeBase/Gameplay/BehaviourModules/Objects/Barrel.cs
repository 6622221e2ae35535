/*
 * A hittable barrel monster that reacts to fast or strong physical strikes with hit effects, a
 * chance of gold drops, a chance of negative spells at the hero, and screams. Each Update maps
 * current health to one of three bands. On a band change it swaps the animator override, and the
 * two lower bands also cast a negative spell. On death it spawns the death prefab, posts an
 * achievement update and may cast a weighted random positive spell on the hero. The damage
 * subscription made in InitMonsterSub is removed in CleanUp.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Combat.Attacks;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Characters;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Fx;
using Assets.Entitas;
using Common.Extensions;
using CodeBase.Gameplay.BehaviourModules.Objects;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

#nullable enable
namespace CodeBase.Gameplay.BehaviourModules.Objects
{
	public partial class Barrel : HittableObject
	{
		public GameObject DeathPrefab = null!;

		/// <summary>
		/// Starts at From0To33, the enum default, so the first Update at full health is a band
		/// change that only sets the normal override.
		/// </summary>
		private HpRange _currentHpRange;

		[FormerlySerializedAs("NormalOc")]
		public AnimatorOverrideController NormalAnimatorOverride = null!;

		[FormerlySerializedAs("DamagedOc")]
		public AnimatorOverrideController DamagedAnimatorOverride = null!;

		[FormerlySerializedAs("HeavyDamagedOc")]
		public AnimatorOverrideController HeavyDamagedAnimatorOverride = null!;

		public AudioSource ScreamSource = null!;

		public AudioSource CrackSource = null!;

		public SpriteFX RingJumpFx = null!;

		public SpriteFX PlankFx = null!;

		public SpriteFX[] BloodOnHitFxs = null!;

		public SpriteFX[] FlindersOnHitFxs = null!;

		public BarrelConfig Config = null!;

		public AudioClip CrackClip = null!;

		public List<AudioClip> EntreatyClips = null!;

		public List<AudioClip> PitifulClips = null!;

		public List<AudioClip> RevengeClips = null!;

		private bool _wasHit;

		private IFxService _fxService = null!;

		private HeroController _hero = null!;

		[Inject]
		private void Construct(IFxService fxService, HeroController hero)
		{
			_hero = hero;
			_fxService = fxService;
		}

		public override void Update()
		{
			base.Update();
			// The conversion truncates toward zero. A value of 1 gives (100 - 1) / 33.3 ≈ 2.97,
			// which is From66To100. A value of 0.5 gives 1.47, which is From33To66. A value of 0.2
			// gives 0.57 and a value of 0 gives -0.03, and both map to From0To33.
			HpRange currentHpRange = (HpRange)((Parent.Monster.CurrentHpPercentage * 100f - 1f) / 33.3f);
			HandleHpRange(currentHpRange);
		}

		public override void Init()
		{
			InitMonsterSub("Barrel");
			Initialized = true;
			Parent.HideEffectMessages = true;
			// Swiftness stays at zero until the first qualifying hit raises it to 1 in
			// StartAnimatingOnFirstHit.
			Parent.Monster[StatsMain.Swiftness].Base = 0f;
		}

		protected override void InitMonsterSub(string monsterName)
		{
			base.InitMonsterSub(monsterName);
			RefreshAnimationController();
			Parent.Monster.DamageTaken += Monster_DamageTaken;
		}

		private void Monster_DamageTaken(TakenDamage e)
		{
			// Only physical damage from a fast or strong strike triggers the reactions below.
			// Every other hit is ignored here.
			if (e.Element != Element.Physical || !e.Origin.IsFastOrStrongStrike())
			{
				return;
			}
			StartAnimatingOnFirstHit();
			SpriteFX spriteFX = BloodOnHitFxs[Random.Range(0, BloodOnHitFxs.Length)];
			spriteFX.Play(e.WorldPos, true);
			SpriteFX spriteFX2 = FlindersOnHitFxs[Random.Range(0, FlindersOnHitFxs.Length)];
			spriteFX2.Play(e.WorldPos, true);
			_fxService.PlayImpactSprayFx(e.WorldPos, true);
			RollPayOffGoldDrop();
			RollOnHitNegativeSpell();
			// Each qualifying hit has a 30 percent chance to scream, checked only when
			// AnyScreamIsPlaying is false.
			if (!AnyScreamIsPlaying() && Random.Range(0f, 1f) <= 0.3f)
			{
				ScreamSource.PlayOneShot(PitifulClips.PickRandom());
			}
		}

		private void StartAnimatingOnFirstHit()
		{
			if (!_wasHit)
			{
				Parent.Monster[StatsMain.Swiftness].Base = 1f;
				_wasHit = true;
			}
		}

		protected override void OnMonsterSubKilled(MonsterKilledArgs e)
		{
			Injected.Instantiate(DeathPrefab, base.transform.position, Quaternion.identity)
				.GetComponent<IDeathLogic>()?.Initialize(Parent);
			CreateEntity.AsAchievementUpdate(AchievementTypeId.ScreamingBarrel);
			RollAndCastFinalSpell();
			base.OnMonsterSubKilled(e);
		}

		private void RollAndCastFinalSpell()
		{
			if (Random.Range(0f, 1f) <= Config.FinalPositiveEffectChance)
			{
				CastPositiveSpell();
			}
		}

		private void RollPayOffGoldDrop()
		{
			if (!(Random.Range(0f, 1f) <= Config.PayOffChance))
			{
				return;
			}
			// Gold lands on the floor below the barrel, shifted randomly up to 2 units to either
			// side. The configured amount is truncated to an int.
			EnemyPackController.GoldLootContainerPool.Get().Drop(base.transform.position.NearestFloorPosition().AddX(Random.Range(-2f, 2f)), 
				(int)Config.PayOffGold.Value(), 
				autoLayer: true, 
				beforeHero: false);
			if (!AnyScreamIsPlaying())
			{
				ScreamSource.PlayOneShot(EntreatyClips.PickRandom());
			}
		}

		private void RollOnHitNegativeSpell()
		{
			if (Random.Range(0f, 1f) <= Config.NegativeSpellOnHitChance)
			{
				CastNegativeSpell();
			}
		}

		private bool AnyScreamIsPlaying()
		{
			// A scream blocks new ones only while the source is playing and its playback time is
			// under 0.2 seconds.
			return ScreamSource.isPlaying && ScreamSource.time < 0.2f;
		}

		private void CastPositiveSpell()
		{
			// One spell set is picked by weight, and all of its effects target the hero's
			// affectable.
			foreach (EffectDescription effect in Config.PositiveSpells.PickRandomWithWeights(s => s.Weight).Effects)
			{
				effect.AsEffect(Monster, _hero.Affectable, asInitiator: true);
			}
		}

		private void CastNegativeSpell()
		{
			foreach (EffectDescription effect in Config.NegativeSpells.PickRandomWithWeights(s => s.Weight).Effects)
			{
				// Negative effects are aimed at the hero's world position rather than at the
				// hero's affectable.
				effect.AsEffect(Monster, _hero.WorldPosition, asInitiator: true);
			}
			if (!AnyScreamIsPlaying())
			{
				ScreamSource.PlayOneShot(RevengeClips.PickRandom());
			}
		}

		public override void CleanUp()
		{
			base.CleanUp();
			Parent.Monster.DamageTaken -= Monster_DamageTaken;
		}

		private void RefreshAnimationController()
		{
			Parent.Conductor.SetOverrideController(NormalAnimatorOverride);
		}

		private void HandleHpRange(HpRange range)
		{
				// Reacting only to changes keeps the spells and sounds from repeating every frame
				// while health stays in one band.
				if (range == _currentHpRange)
					return;

				_currentHpRange = range;
				switch (range)
				{
					// Healing back into the top band only restores the normal look, and no spell
					// is cast.
					case HpRange.From66To100:
						Parent.Conductor.SetOverrideController(NormalAnimatorOverride);
						break;
					case HpRange.From33To66:
						CastNegativeSpell();
						Parent.Conductor.SetOverrideController(DamagedAnimatorOverride);
						break;
					case HpRange.From0To33:
						// Falling from the top band straight to the lowest casts a single negative
						// spell, because only the band reached is handled.
						CastNegativeSpell();
						CrackSource.PlayOneShot(CrackClip);
						Parent.Conductor.SetOverrideController(HeavyDamagedAnimatorOverride);
						PlankFx.Play();
						RingJumpFx.Play();
						break;
				}
		}

		private enum HpRange
		{
			From0To33 = 0,
			From33To66 = 1,
			From66To100 = 2
		}
	}
}
