using System;
using System.Linq;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Core.Parallax
{
	[ExecuteInEditMode]
	public class ParallaxGrip : ControllerBase, IInitializable
	{
		public event Action<float> OnMove;
		public event Action OnActiveBackgroundChanged;

		private Vector3 _oldPosition;
		public ParallaxBackground ActiveBackground;
		private ParallaxBackground[] _backgrounds;
		private LocationContainer _location;

		[Inject]
		private void Construct(LocationContainer location)
		{
			_location = location;
		}

		public void Initialize()
		{
			ResetPosition();

			_backgrounds = _location.Rooms.Select(r => r.Background).ToArray();
		}

		public override void Update()
		{
			if (NotMoved(Vector3.Distance(transform.position, _oldPosition)))
				return;

#if UNITY_EDITOR
			RefreshBackgroundsInEditor();
#endif
			RefreshActiveBackground();
			var delta = transform.position.x - _oldPosition.x;
			OnMove?.Invoke(delta);
			_oldPosition = transform.position;
		}

		public void ResetPosition()
		{
			_oldPosition = transform.position;
		}

		private void RefreshActiveBackground()
		{
			var newActiveBackground = _backgrounds
				?.FirstOrDefault(x => x.IsVisibleFromCamera());

			if (newActiveBackground != ActiveBackground)
			{
				ActiveBackground = newActiveBackground;
				OnActiveBackgroundChanged?.Invoke();
			}
		}

		private static bool NotMoved(float distance) => Mathf.Abs(distance) < 0.001;

#if UNITY_EDITOR
		private void RefreshBackgroundsInEditor()
		{
		}
#endif
	}
}
