/*
 * Plays a random hurt sound when the hero's Affectable reports damage. It subscribes in Start and
 * unsubscribes in OnDestroy.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Common;
using Gameplay.Combat.Attacks;
using UnityEngine;
using View.Components.Sounds;

namespace CodeBase.View.Controllers.Hero
{
  public class HeroDamageTakenSound : MonoBehaviour
  {
    public HeroController HeroController;
    public PlayRandomSound Sound;

    public FloatValue Probability = new FloatValue(1);
    public FloatValue OneSoundInSeconds = new FloatValue(0);

    private float _lastSoundPlayed;

    private void Start()
    {
      HeroController.Affectable.DamageTaken += DamageTaken;
    }

    private void DamageTaken(TakenDamage dmg)
    {
      // Only damage above float.Epsilon that does not come from an Effect counts, so zero hits and
      // effect ticks stay silent.
      if (dmg.ActualDamage > float.Epsilon && dmg.Origin != Mechanics.DamageOrigin.Effect)
        RequestPlaySound();
    }

    private void RequestPlaySound()
    {
      if (CheckProbability() && CheckPeriod())
      {
        Sound.Play();
        _lastSoundPlayed = Time.time;
      }
    }

    /// <summary>
    /// Probability 1 always passes, because Random.value never exceeds 1.
    /// </summary>
    private bool CheckProbability() => Probability.Value() >= Random.value;

    /// <summary>
    /// With OneSoundInSeconds 2 and the last play at 10s, the next sound is allowed only after 12s.
    /// </summary>
    private bool CheckPeriod() => _lastSoundPlayed + OneSoundInSeconds.Value() < Time.time;

    private void OnDestroy()
    {
      HeroController.Affectable.DamageTaken -= DamageTaken;
    }
  }
}
