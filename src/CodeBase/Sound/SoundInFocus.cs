/*
 * Mutes all audio while the application window lacks focus and restores full volume when focus
 * returns. The handler is attached on Initialize and detached on Dispose.
 */
namespace CodeBase.Sound
{
	using System;
	using Zenject;
	using UnityEngine;

	public class SoundInFocus : IInitializable, IDisposable
	{
		public void Initialize() => Application.focusChanged += ChangeFocus;

		public void Dispose() => Application.focusChanged -= ChangeFocus;

		/// <summary>
		/// Regaining focus always sets the volume to 1, not to any level set before focus was lost.
		/// </summary>
		private static void ChangeFocus(bool hasFocus) => AudioListener.volume = hasFocus ? 1f : 0f;
	}
}
