/*
 * Plays one clip through this object's AudioSource and switches the object off once playback ends,
 * so it can be reused. The overloads choose 2D or positional 3D playback and may route the sound
 * to a mixer group.
 */
namespace CodeBase.Sound
{
	using UnityEngine;
	using UnityEngine.Audio;

	[RequireComponent(typeof(AudioSource))]
	public class AudioSourceElement : MonoBehaviour
	{
		private Transform _myTransform;

		private AudioSource _audioSource;

		private void Awake()
		{
			_myTransform = gameObject.transform;
			_audioSource = GetComponent<AudioSource>();
		}

		private void Update()
		{
			// Checked every frame while active; once the clip finishes, the object deactivates
			// itself and Update stops running.
			if (!_audioSource.isPlaying)
				gameObject.SetActive(false);
		}

		public void PlayAudio(AudioClip audioClip, AudioMixerGroup mixerGroup = null)
		{
			gameObject.SetActive(true);
			// Passing no group keeps the group set by an earlier call.
			if (mixerGroup != null) 
				_audioSource.outputAudioMixerGroup = mixerGroup;
			
			// Fully 2D, so the object's position does not affect the sound.
			_audioSource.spatialBlend = 0;
			PlayAudioClip(audioClip);
		}

		public void PlayAudio(AudioClip audioClip, Vector3 position, AudioMixerGroup mixerGroup = null)
		{
			// Returns without playing if Awake has not run yet, since the transform is cached
			// there.
			if (!_myTransform)
				return;
			
			// The object is moved before activation so the 3D sound starts at the given position.
			_myTransform.position = position;
			gameObject.SetActive(true);
			if (mixerGroup != null)
				_audioSource.outputAudioMixerGroup = mixerGroup;

			_audioSource.spatialBlend = 1;
			PlayAudioClip(audioClip);
		}

		private void PlayAudioClip(AudioClip audioClip)
		{
			_audioSource.clip = audioClip;
			_audioSource.Play();
		}
	}
}
