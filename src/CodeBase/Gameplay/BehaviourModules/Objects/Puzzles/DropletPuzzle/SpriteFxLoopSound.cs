/*
 * Keeps a looping audio source in step with a SpriteFX. Each frame it starts the audio when the
 * effect is playing and stops it when the effect stops.
 */
using Assets.CodeBase.View.Components;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle
{
  [RequireComponent(typeof(AudioSource))]
  public class SpriteFxLoopSound : MonoBehaviour
  {
    [SerializeField] private SpriteFX _spriteFX;
    private AudioSource _audioSource;

    private void Reset()
    {
      // Editor Reset takes the SpriteFX from the parent object, so this component is meant to sit
      // on one of its children.
      _spriteFX = transform.parent.GetComponent<SpriteFX>();
    }

    private void Awake()
    {
      _audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
      // Returns while both states already agree, so Play is not restarted every frame.
      if (_audioSource.isPlaying == _spriteFX.IsPlaying)
      {
        return;
      }

      if (_spriteFX.IsPlaying)
      {
        _audioSource.Play();
        return;
      }

      _audioSource.Stop();
    }
  }
}
