/*
 * Defines a floor band from its BoxCollider2D: a hero baseline at the collider's vertical centre,
 * captured on enable, plus loot lines above and below it. When the player enters, the hero is
 * moved onto the baseline. GetLootY returns a jittered loot height, and gizmos draw all three
 * lines.
 */
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace View.Controllers.Locations
{
	public class Floor : ControllerBase
	{
		[Range(0.0f, 1.0f)] public float LootBehindHeroDistance = 0.33f;
		[Range(0.0f, 1.0f)] public float LootBeforeHeroDistance = 0.33f;
		public float LootDistanceVariance = 0.07f;

		private BoxCollider2D _boxCollider2D;
		private HeroController _hero;

		public float HeroY { get; private set; }

		/// <summary>
		/// Offset is a fraction of half the collider height, scaled by the transform. Example:
		/// size.y 2, unit scale, centre y 0, distance 0.33 gives 0.33 here and -0.33 for the before
		/// line.
		/// </summary>
		private float LootBehindHeroY =>
			_boxCollider2D.bounds.center.y + transform.TransformVector(0,
				_boxCollider2D.size.y / 2 * LootBehindHeroDistance, 0).y;

		private float LootBeforeHeroY =>
			_boxCollider2D.bounds.center.y - transform.TransformVector(0,
				_boxCollider2D.size.y / 2 * LootBeforeHeroDistance, 0).y;

		[Inject]
		private void Construct(HeroController hero)
		{
			_hero = hero;
		}

		protected override void OnAwake()
		{
			_boxCollider2D = GetComponent<BoxCollider2D>();
		}

		protected override void OnEnabled()
		{
			HeroY = _boxCollider2D.bounds.center.y;
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.IsOfLayer("Player") || other.IsOfLayer("PlayerTrigger"))
				AdjustHeroY();
		}

		private void OnDrawGizmos()
		{
			if (!_boxCollider2D)
				_boxCollider2D = GetComponent<BoxCollider2D>();

			if (!_boxCollider2D)
				return;

			Vector3 min = _boxCollider2D.bounds.min;
			Vector3 max = _boxCollider2D.bounds.max;

			float heroY = Application.isPlaying ? HeroY : _boxCollider2D.bounds.center.y;

			min.y = heroY;
			max.y = heroY;

			Gizmos.color = new Color(1f, 0f, 1f, 0.5f);
			Gizmos.DrawLine(min, max);

			Gizmos.color = new Color(0.3f, 0f, 1f, 0.5f);

			min.y = LootBehindHeroY;
			max.y = LootBehindHeroY;
			Gizmos.DrawLine(min, max);

			min.y = LootBeforeHeroY;
			max.y = LootBeforeHeroY;

			Gizmos.DrawLine(min, max);
		}

		public float GetLootY(bool beforeHero)
		{
			float y = beforeHero ? LootBeforeHeroY : LootBehindHeroY;

			float deviation = Random.Range(-LootDistanceVariance, LootDistanceVariance);

			return y + deviation;
		}

		private void AdjustHeroY()
		{
			// Distance from the hero's origin down to the hit box bottom in hero space. With unit
			// scale, origin at 1 and hit box bottom at 0.5, this is 0.5; minus 0.12 gives 0.38, so
			// the hit box bottom lands 0.12 below HeroY.
			float hitBoxYLocalToHero = -_hero.transform.InverseTransformPoint(
				new Vector3(0, _hero.HitDetector.HitBoxCollider.bounds.min.y)).y;

			hitBoxYLocalToHero -= 0.12f;

			_hero.transform.WorldY(HeroY + hitBoxYLocalToHero);
		}
	}
}
