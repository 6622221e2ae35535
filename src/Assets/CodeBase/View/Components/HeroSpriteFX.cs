/*
 * Plays an effect placed at the player's appearance and flipped to its turn direction. It can
 * optionally hide the hero sprite until the effect's completion callback fires.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using System;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	public class HeroSpriteFX : SpriteFX
	{
		public bool HideHeroSprite;
		public Vector3 PositionAdjustment;

		public override void Play(Action afterPlayed = null)
		{
			transform.position = Player.Appearance.transform.position + PositionAdjustment;
			transform.ScaleX(transform.localScale.x * Player.Appearance.TurnDirection);
			
			if (HideHeroSprite)
			{
				Player.Appearance.TryLockColor(Colors.Transparent);
				// This is appended after any caller callback, so it runs last when the combined
				// delegate is invoked.
				afterPlayed += () =>
				{
					Player.Appearance.UnlockColor();
					Player.Appearance.ResetToDefaultColor();
				};
			}
			
			base.Play(afterPlayed);
		}
	}
}
