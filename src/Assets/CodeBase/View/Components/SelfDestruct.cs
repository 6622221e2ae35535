/*
 * Destroys its game object after a fuse delay started in OnStart, or at once through
 * DestructImmediate. With a positive FadeTime it first fades to transparent. OnDestroyed fires
 * just before destruction.
 */
using Assets.CodeBase.View.Controllers;
using Common;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.CodeBase.View.Components
{
	public class SelfDestruct : ControllerBase, ISelfDestruct
	{
		public UnityEvent OnDestroyed = new UnityEvent();

		public float fuseLength = 0.1f;
		public float FadeTime;
		bool ISelfDestruct.enabled
		{
			get => enabled;
			set => enabled = value;
		}

		protected override void OnStart()
		{
			base.OnStart();
			_fuseCoroutine = Delay.WithCoroutineFor(fuseLength, this, BeforeDestroyGameObject);
		}

		private Coroutine _fuseCoroutine;

		/// <summary>
		/// This only affects the fuse if it is called before OnStart reads fuseLength.
		/// </summary>
		public void SetFuseTime(float time)
		{
			fuseLength = time;
		}

		public void DestructImmediate()
		{
			if (_fuseCoroutine != null)
				StopCoroutine(_fuseCoroutine);
			
			BeforeDestroyGameObject();
		}
		
		private void BeforeDestroyGameObject()
		{
			// A FadeTime of zero or less skips the tween and destroys the object in the same call.
			if (FadeTime <= float.Epsilon)
			{
				OnDestroyed?.Invoke();
				Destroy(gameObject);
				return;
			}
			
			var sprite = GetComponent<SpriteRenderer>();
			LeanTween.alpha(sprite != null ? sprite.gameObject : gameObject, 0f, FadeTime).setOnComplete(
				() =>
				{
					OnDestroyed?.Invoke();
					Destroy(gameObject);
				});
		}
	}
}
