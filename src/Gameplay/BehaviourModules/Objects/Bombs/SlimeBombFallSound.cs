/*
 * Plays a random sound once, in LateUpdate, when FallTransform's local y first reaches
 * ActivatesOnLocalY or lower; the _played latch stops repeats.
 */
using View.Components.Sounds;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Bombs
{
  [RequireComponent(typeof(PlayRandomSound))]
  public class SlimeBombFallSound : MonoBehaviour
  {
    public float ActivatesOnLocalY = 0.1f;
    private PlayRandomSound _playRandomSound;
    private bool _played;
    public Transform FallTransform;

    private void Awake()
    {
      _playRandomSound = GetComponent<PlayRandomSound>();
    }

    private void LateUpdate()
    {
      if (_played)
      {
        return;
      }

      if (FallTransform.localPosition.y <= ActivatesOnLocalY)
      {
        _playRandomSound.Play();
        _played = true;
      }
    }
  }
}
