/*
 * Fires Imp animator triggers chosen by ImpAnimation value, and can run a callback once the
 * watched animator layer settles back into its idle state. PlayAndWait sets the trigger, then
 * starts a coroutine that polls the animator every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace View.Controllers.Imp
{
	public class ImpConductor : MonoBehaviour
	{
		/// <summary>
		/// Indexed by the ImpAnimation integer value, so the enum order must match this list of
		/// nine triggers.
		/// </summary>
		private readonly int[] _animationHashes =
		{
			Animator.StringToHash("Agree"),
		Animator.StringToHash("Disagree"),
		Animator.StringToHash("Confused"),
		Animator.StringToHash("FastCast"),
		Animator.StringToHash("GrowUp"),
		Animator.StringToHash("Handshake"),
		Animator.StringToHash("Interact"),
		Animator.StringToHash("Ou"),
		Animator.StringToHash("Take")
		};
		
		[SerializeField] private Animator _animator;

		[SerializeField] private int _checkLayerIndex = 1;
		[SerializeField] private string _idleStateName = "Sprites Layer.Idle";
		
		private int _idleStateHash;

		private void Awake()
		{
			_idleStateHash = Animator.StringToHash(_idleStateName);
		}

		public void Play(ImpAnimation animation)
		{
			_animator.SetTrigger(_animationHashes[(int)animation]);
		}

		public void PlayAndWait(ImpAnimation animation, Action callback)
		{
			Play(animation);
			StartCoroutine(WaitForIdle(callback));
		}

		private IEnumerator WaitForIdle(Action callback)
		{
			// Skips a frame so the animator can leave idle after the trigger.
			yield return null;

			while (_animator.IsInTransition(_checkLayerIndex) ||
				_animator.GetCurrentAnimatorStateInfo(_checkLayerIndex).fullPathHash != _idleStateHash)
			{
				yield return null;
			}

			callback();
		}
	}
}
