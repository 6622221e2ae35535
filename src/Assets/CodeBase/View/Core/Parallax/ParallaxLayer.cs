/*
 * Moves one parallax layer in proportion to the grip's horizontal distance from a shared origin,
 * measured in the layer's local space. The scaled distance is added to a stored start position on
 * x, and optionally on y. It can also scale a child container by the grip's x distance from the
 * layer. SetStartToBeInCameraLikeThis captures the start positions and relies on WireUp.
 */
using UnityEngine;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.Common.Extensions;
using UnityEngine.Serialization;
using View.Core.Parallax;

namespace Assets.CodeBase.View.Core.Parallax
{
	[ExecuteInEditMode]
	public class ParallaxLayer : ControllerBase
	{
		public float ParallaxFactor;
		public float VerticalParallaxFactor;
		
		public SpriteRenderer Renderer;
		public ParallaxScaleContainer ScaleContainer;
		
		[SerializeField] private float _startX;
		[SerializeField] private float _startY;

		/// <summary>
		/// Serialized so the captured local start survives saving; MoveX and MoveY add their
		/// offsets to these values.
		/// </summary>
		[SerializeField] private float _startLocalX;
		[SerializeField] private float _startLocalY;

		public enum ParallaxScaleMode
		{
			Unrestricted,
			Left,
			Right
		}

		public bool AffectScale;
		public float ScaleXFactor;
		public float ScaleXMin = -1f;
		public float ScaleXMax = 1f;
		public ParallaxScaleMode ScaleMode;
		
		public Transform Origin;

		private float OriginX => Origin.transform.position.x;
		private float LocalOriginX => transform.InverseTransformPoint(Origin.transform.position).x;

		/// <summary>
		/// Factors are percentages: 50 means the layer shifts half of the grip's distance.
		/// </summary>
		private float WorldFactor => ParallaxFactor / 100;
		private float VerticalWorldFactor => VerticalParallaxFactor / 100;
		
		protected override void OnEnabled()
		{
			base.OnEnabled();
			if (Renderer == null)
				Renderer = transform.childCount > 0 ? transform.GetChild(0).GetComponent<SpriteRenderer>() : null;

			if (ScaleContainer == null)
				ScaleContainer = transform.childCount > 0 ? transform.GetChild(0).GetComponent<ParallaxScaleContainer>() : null;
		}

		public void Move(float delta, Vector3 gripWorldPos)
		{
			if (Renderer == null)
				return;

			//Gotta use local position since camera can have rotation
			var gripPos = transform.InverseTransformPoint(gripWorldPos);
			// Both points pass through the same InverseTransformPoint, so the layer's own position
			// cancels out and only its rotation and scale affect the distance.
			var distanceFromOrigin = DistanceFromOrigin(gripPos);
			MoveX(distanceFromOrigin);
			MoveY(distanceFromOrigin);
			ScaleX(gripWorldPos);
		}

		private void MoveX(float distanceFromOrigin)
		{
			// E.g. a grip 10 units right of the origin with a factor of 50 puts local x at start +
			// 5.
			var move = distanceFromOrigin * WorldFactor;
			transform.LocalX(_startLocalX + move);
		}
		
		private void MoveY(float distanceFromOrigin)
		{
			// A vertical factor of zero or less leaves y untouched; when it is set, y follows the
			// horizontal distance.
			if (VerticalWorldFactor <= 0)
				return;
			var move = distanceFromOrigin * VerticalWorldFactor;
			transform.LocalY(_startLocalY + move);
		}

		private float DistanceFromOrigin(Vector3 gripPos)
		{
			var gripX = gripPos.x;
			return gripX - LocalOriginX;
		}

		private void ScaleX(Vector3 gripPos)
		{
			if (ScaleContainer == null)
				return;

			if (AffectScale)
			{
				// Both branches equal (grip x − layer x) / ScaleXFactor, e.g. grip 12, layer 2 and
				// factor 20 give 0.5. ScaleXFactor must be nonzero.
				var scaleValue = transform.position.x > 0
					? (gripPos.x - transform.position.x) / ScaleXFactor
					: (transform.position.x - gripPos.x) / (-1f * ScaleXFactor);

				// Left clamps to [ScaleXMin, 0] and Right to [0, ScaleXMax]; the 0.5 above stays
				// 0.5 under Right and becomes 0 under Left.
				switch (ScaleMode)
				{
					case ParallaxScaleMode.Left:
						scaleValue = Mathf.Clamp(scaleValue, ScaleXMin, 0f);
						break;
					case ParallaxScaleMode.Right:
						scaleValue = Mathf.Clamp(scaleValue, 0f, ScaleXMax);
						break;
					case ParallaxScaleMode.Unrestricted:
						break;
				}

				ScaleContainer.ScaleX(scaleValue);
			}
		}
		
		public void MigrateStartPosition()
		{
			if (transform.parent == null)
				return;
		}

		public void SetStartToBeInCameraLikeThis()
		{
			WireUp();
			var camLocalZeroPos = transform.InverseTransformPoint(Camera.main.transform.position);
			var distanceX = transform.localPosition.x - camLocalZeroPos.x;
			var distanceY = transform.localPosition.y - camLocalZeroPos.x;
			var camX = camLocalZeroPos.x;
			
			float StartX() => (camX - (WorldFactor * camX)) + (WorldFactor * OriginX) + distanceX;
			float StartY() => (camX - (VerticalWorldFactor * camX)) + (VerticalWorldFactor * OriginX) + distanceY;
			// E.g. factor 50, camera local x 4, origin local x 0 and distanceX 1 give 4 − 2 + 0 +
			// 1 = 3.
			float LocalStartX() => (camX - (WorldFactor * camX)) + (WorldFactor * LocalOriginX) + distanceX;
			float LocalStartY() => (camX - (VerticalWorldFactor * camX)) + (VerticalWorldFactor * LocalOriginX) + distanceY;
			
			_startX = StartX();
			_startY = StartY();
			
			_startLocalX = LocalStartX();
			_startLocalY = LocalStartY();
		}

		public void WireUp()
		{
			if (Origin == null)
				Origin = GetComponentInParent<ParallaxBackground>().Origin;
			if (Renderer == null)
				Renderer = GetComponentInChildren<SpriteRenderer>();
		}
	}
}
