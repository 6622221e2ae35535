/*
 * A cursor sprite with overlays for element enchant, charge and timing hints, the next-hit
 * modifier and the reversal charge, plus a trapped state.
 */
using Mechanics;
using TMPro;
using UnityEngine;

namespace Assets.CodeBase.View.UI
{
	public interface ICursor
	{
		SpriteRenderer Renderer { get; }
		bool IsTrapped { get; }
		void ShowEnchant(Element element);
		void HideEnchant();
		void PlayChargeHint();
		void PlayTimingHint();
		void CancelTimingHint();
		void ShowNextHitModifier();
		void HideNextHitModifier();
		void SetReversalCharge(bool visible);
	}
}
