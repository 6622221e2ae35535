/*
 * Plays one-shot visual effects (impact, spray, parry, projectile hit, sparks, riposte and hero
 * impact) and screen blackouts, and hands out hit effects through a get and put pair.
 */
using System;
using Assets.CodeBase.View.Components;
using RSG;
using UnityEngine;

namespace Assets.CodeBase.View.Fx
{
	public interface IFxService
	{
		/// <summary>
		/// The returned Guid is the handle that DisposeParticleFx takes to remove this cursor
		/// effect.
		/// </summary>
		Guid CreateCursorParticleFx(string prefPath);
		void DisposeParticleFx(Guid fxGuid);
		
		void PlayActiveWeaponRiposteFx(Vector2 position);

		void ShowBlackout(Action onBlacked, Action onFinished, float blackedSeconds = 0.3f);

		SpriteFX GetHitFx();
		void PutHitFx(SpriteFX fx);

		void CleanUp();
		void PlayImpactFx(Vector3 at, bool isWorldPos = true);
		void PlayImpactSprayFx(Vector3 at, bool isWorldPos = true);
		void PlayParryFx(Vector3 at, bool isWorldPos = true, float scale = 1f);

		/// <summary>
		/// Returns an RSG promise instead of taking callbacks the way ShowBlackout does.
		/// </summary>
		IPromise ShowOneWayBlackout();
		void PlayProjectileHitFx(Vector3 at, bool isWorldPos = true);
		void PlaySparks(Transform parent);
		void PlayHeroImpact();
	}
}
