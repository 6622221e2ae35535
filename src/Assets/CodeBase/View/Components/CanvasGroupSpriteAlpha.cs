/*
 * Copies a CanvasGroup's alpha onto every SpriteRenderer below this object, including inactive
 * ones, so sprites fade with the UI; the copy runs only on frames where the alpha changed.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	public class CanvasGroupSpriteAlpha : ControllerBase
	{
		public CanvasGroup CanvasGroup;
		public SpriteRenderer[] SpriteRenderers;

		/// <summary>
		/// -1 lies outside the 0–1 alpha range, so the first Update always applies the alpha.
		/// </summary>
		private float _currentAlpha = -1f;

		protected override void OnAwake()
		{
			base.OnAwake();
			SpriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		}

		public override void Update()
		{
			if (CanvasGroup.alpha == _currentAlpha)
				return;

			_currentAlpha = CanvasGroup.alpha;

			foreach (var spriteRenderer in SpriteRenderers)
				spriteRenderer.Alpha(_currentAlpha);
		}
	}
}
