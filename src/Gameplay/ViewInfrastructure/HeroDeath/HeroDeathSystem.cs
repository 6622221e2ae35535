/*
 * Plays the hero's death sequence when the hero entity, with a world position, gets Killed. It
 * switches the gameplay state to DeadState, disables the UI camera, picks a death animation prefab
 * from the config loaded from Resources, spawns it at the hero's position mirrored to the hero's
 * facing, and shows the death screen once that animation reports it has finished. Picking a prefab
 * also creates an achievement update entity naming the kind of death.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.Entitas;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Hero.Death;
using Entitas;
using Infrastructure.States.GameplayStates;
using Mechanics;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Gameplay.ViewInfrastructure.HeroDeath
{
	public class HeroDeathSystem : ReactiveSystem<GameEntity>
	{
		private readonly CameraController _camera;
		private const string ConfigPath = "Gameplay/HeroDeath/Config";
		private readonly HeroDeathConfig _config;
		private readonly GameplayStateMachine _stateMachine;

		public HeroDeathSystem(GameContext game, GameplayStateMachine stateMachine, CameraController camera) : base(game)
		{
			_stateMachine = stateMachine;
			_camera = camera;
			// Loaded once when the system is built, from the Resources path above; every prefab
			// choice and the death screen prefab come from it.
			_config = Resources.Load<HeroDeathConfig>(ConfigPath);
		}

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
			context.CreateCollector(GameMatcher.Killed.Added());

		protected override bool Filter(GameEntity entity) =>
			entity.isHero && entity.hasWorldPosition;

		protected override void Execute(List<GameEntity> killed)
		{
			foreach (GameEntity hero in killed)
			{
				_stateMachine.Enter<DeadState>();
				_camera.DisableUiCamera();
				
				// The curtain canvas renders through the game camera at plane distance 1; the
				// finish callback hands this instance and the hero to ShowDeathScreen.
				HeroDeathAnimatorInstance(hero, PickAnimationPrefab(hero))
					.With(x => x.CurtainCanvas.worldCamera = _camera.Camera.GameCamera)
					.With(x => x.CurtainCanvas.planeDistance = 1f)
					.With(x => x.OnFinished = () => ShowDeathScreen(x, hero));
			}
		}

		private DeathAnimator HeroDeathAnimatorInstance(GameEntity hero, DeathAnimator deathAnimatorPrefab) =>
			Injected.Instantiate(deathAnimatorPrefab, hero.WorldPosition, Quaternion.identity)
				.With(animator =>
					animator.transform.ScaleX(animator.transform.localScale.x * hero.Appearance.TurnDirection));

		/// <summary>
		/// Checks run in priority order: no damage source gives HeadOff, then electric damage, then
		/// Effect-origin damage with a listed element, then StrongStrike origin, and anything else
		/// falls back to HeadOff. E.g. electric damage of Effect origin and Fire element picks
		/// Electrocuted, because that check comes first.
		/// </summary>
		private DeathAnimator PickAnimationPrefab(GameEntity hero)
		{
			if (!hero.hasLastDamageSource) 
				return Default();

			if (LastDamageIsElectric(hero, out DeathAnimator animator))
				return animator;

			if (LastDamageIsEffect(hero, out DeathAnimator effectAnimator))
				return effectAnimator;

			if (LastDamageIsStrong(hero, out DeathAnimator strongAnimator))
				return strongAnimator;

			return Default();
		}

		private bool LastDamageIsEffect(GameEntity hero, out DeathAnimator animator)
		{
			animator = null;
			// The achievement parameter here is the element's enum name, e.g. "Fire", while the
			// other paths pass a DeathKind name such as "Electrocuted".
			if (hero.LastDamageSource.Origin == DamageOrigin.Effect)
			{
				AchievedDeath(hero.LastDamageSource.Element.ToString());
				
				switch (hero.LastDamageSource.Element)
				{
					case Element.Blood:
						animator = _config.SetupFor(DeathKind.BleedOut).Prefab;
						return true;
					case Element.Fire:
						animator = _config.SetupFor(DeathKind.Burned).Prefab;
						return true;
					case Element.Radiance:
						animator = _config.SetupFor(DeathKind.Radiance).Prefab;
						return true;
					case Element.Poison:
						animator = _config.SetupFor(DeathKind.Poisoned).Prefab;
						return true;
					case Element.Ice:
						animator = _config.SetupFor(DeathKind.Frozen).Prefab;
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Creates an achievement update entity adding 1 to AllDeathHero with the death name as
		/// parameter; every path that returns a prefab calls it.
		/// </summary>
		private void AchievedDeath(string death)
		{
			CreateEntity
				.AsAchievementUpdate(AchievementTypeId.AllDeathHero, 1)
				.AddAchievementParameterToAdd(death);
		}

		private bool LastDamageIsStrong(GameEntity hero, out DeathAnimator animator)
		{
			animator = null;
			if (hero.LastDamageSource.Origin == DamageOrigin.StrongStrike)
			{
				animator = _config.SetupFor(DeathKind.HeavyHeadSunder).Prefab;
				AchievedDeath(DeathKind.HeavyHeadSunder.ToString());
				return true;
			}

			return false;
		}

		private bool LastDamageIsElectric(GameEntity hero, out DeathAnimator animator)
		{
			animator = null;
			if (hero.LastDamageSource.IsElectric)
			{
				animator = _config.SetupFor(DeathKind.Electrocuted).Prefab;
				AchievedDeath(DeathKind.Electrocuted.ToString());
				return true;
			}

			return false;
		}

		private DeathAnimator Default()
		{
			AchievedDeath(DeathKind.HeadOff.ToString());
			return _config.SetupFor(DeathKind.HeadOff).Prefab;
		}

		/// <summary>
		/// Reads the hero's facing when the animation finishes, not when the hero died, and hands
		/// it with the animator to the death screen.
		/// </summary>
		private void ShowDeathScreen(DeathAnimator deathAnimator, GameEntity hero) =>
			Injected.Instantiate(_config.DeathScreenPref)
				.Set(deathAnimator, hero.Appearance.TurnDirection).Appear();
	}
}
