/*
 * Groups the ParallaxLayer children of one background and forwards grip movement to them. On
 * enable it takes the injected ParallaxGrip or finds one on the main camera. It then subscribes to
 * the grip's OnMove and collects the layers, giving each one its Origin. Movement is applied only
 * while the grip reports this background as active, which is the first background visible from the
 * camera.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Core.Parallax
{
	[ExecuteInEditMode]
	public class ParallaxBackground : ControllerBase
	{
		public List<ParallaxLayer> ParallaxLayers = new List<ParallaxLayer>();

		private ParallaxGrip _parallaxGrip;

		[Tooltip("Stays in active state from editor despite being visible in camera.")]
		public bool IgnoreActiveRoomOptimization;

		public string GroupName;

		public SpriteRenderer BoundsDummy;

		public Transform Origin;

		[Inject]
		public void Construct(ParallaxGrip grip)
		{
			_parallaxGrip = grip;
		}

		public void MoveWithParallaxGrip()
		{
			if (_parallaxGrip == null)
				return;

			_parallaxGrip.OnMove += Move;
		}

		public void StopMoving()
		{
			if (_parallaxGrip == null)
				return;

			_parallaxGrip.OnMove -= Move;
		}

		protected override void OnEnabled()
		{
			if (_parallaxGrip == null)
			{
				ParallaxGrip TryFindGrip() => Camera.main?.gameObject.GetComponent<ParallaxGrip>();
				_parallaxGrip = TryFindGrip();
			}

			// Unsubscribing first keeps repeated enables from adding Move to the event twice.
			StopMoving();
			MoveWithParallaxGrip();

			if (BoundsDummy == null)
				BoundsDummy = GetComponent<SpriteRenderer>();

			CollectLayers();
		}

		protected override void OnDestroying()
		{
			StopMoving();

			base.OnDestroying();
		}

		private void CollectLayers()
		{
			// Only active child layers are found, and each re-enable rebuilds the list.
			ParallaxLayers.Clear();
			ParallaxLayers.AddRange(transform.GetComponentsInChildren<ParallaxLayer>());
			ParallaxLayers.ForEach(x =>
			{
				x.Origin = Origin;
			});
		}

		private void Move(float delta)
		{
			if (!IsActiveBackground())
				return;

			foreach (var layer in ParallaxLayers)
				layer.Move(delta, _parallaxGrip.transform.position);
		}

		public bool IsVisibleFromCamera() => BoundsDummy.IsVisibleFrom(Camera.main);

		private bool IsActiveBackground() => _parallaxGrip.ActiveBackground == this;
	}
}
