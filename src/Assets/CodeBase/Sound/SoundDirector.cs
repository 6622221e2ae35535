/*
 * Plays the combat and feedback sounds. It picks a hit sound from the damage origin and the
 * target's substance, and it can also play gold, parry, riposte, death and puzzle sounds.
 * PickAndPlayBy checks its rules in a fixed order: origins that stay silent, then riposte, then
 * per-target custom sounds, then a substance table. Custom sounds are registered and removed per
 * target. Most clips go through PlayOnce, which defers them with Delay.For. SoundFxService gives
 * access to the mixer effect that the deep water calls switch.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.Logging;
using Assets.CodeBase.Data;
using View.Components.Sounds;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.Repositories.Audio;
using Assets.CodeBase.View.Controllers;
using DG.Tweening;
using Mechanics;
using Sound;
using Sound.Music;
using UnityEngine;

namespace Assets.CodeBase.Sound
{
    public class SoundDirector : ControllerBase, ISoundService
    {
        /// <summary>
        /// Keyed by the target itself, so RegisterCustomHitSound replaces the earlier entry for the
        /// same target, and UnRegisterCustomHitSound should be called when that target goes away.
        /// </summary>
        private readonly Dictionary<IAffectable, CustomHitSounds> _customSounds = new Dictionary<IAffectable, CustomHitSounds>();

        [SerializeField] private AudioSource _audioSource;
        [SerializeField] private AudioClip[] _organicHits;
        [SerializeField] private AudioClip[] _organicStrong;
        [SerializeField] private AudioClip[] _woodHits;
        [SerializeField] private AudioClip[] _woodStrong;
        [SerializeField] private AudioClip[] _metalHits;
        [SerializeField] private AudioClip[] _metalStrong;
        [SerializeField] private AudioClip[] _blocks;
        [SerializeField] private AudioClip[] _repels;
        [SerializeField] private AudioClip[] _projectileRepels;
        [SerializeField] private AudioClip[] _miss;
        [SerializeField] private global::Sound.SoundUI _soundUI;

        public PlayRandomSound GoldPickups;
        public PlayRandomSound GoldDrops;
        public AudioSource Parry;
        public AudioSource Riposte;
        public AudioSource Death;
        public AudioSource Solved;
        public AudioSource ProjectileRepel;

        public SoundFxService SoundFxService;

        public void PickAndPlayBy(IAffectable target, DamageOrigin damageOrigin)
        {
            // Elemental and effect damage make no hit sound at all.
            if (damageOrigin == DamageOrigin.ElementalDamage || damageOrigin == DamageOrigin.Effect)
                return;
            if (damageOrigin.IsRiposte())
            {
                Riposte.Play();
                return;
            }
            // A target with registered custom sounds never reaches the substance table below.
            if (_customSounds.TryGetValue(target, out var targetSounds))
            {
                targetSounds.PlayOnHitSound(target, damageOrigin);
                return;
            }

            // Strong strikes use a separate clip set for each substance. Unknown stays silent, and
            // any other substance falls back to the normal wood hits.
            switch (target.Substance)
            {
                case Substance.Organic:
                    if (damageOrigin.IsStrongStrike())
                        PlayOrganicStrong();
                    else
                        PlayOnce(_organicHits.PickRandom());
                    break;
                case Substance.Wood:
                    if (damageOrigin.IsStrongStrike())
                        PlayWoodStrong();
                    else
                        PlayOnce(_woodHits.PickRandom());
                    break;
                case Substance.Metal:
                    if (damageOrigin.IsStrongStrike())
                        PlayMetalStrong();
                    else
                        PlayOnce(_metalHits.PickRandom());
                    break;
                case Substance.Unknown:
                    break;
                default:
                    PlayOnce(_woodHits.PickRandom());
                    break;
            }
        }

        public void AddAudioSource(AudioSource source)
        {
            // Moves the source under the director and places it at the director's own position.
            source.transform.parent = transform;
            source.transform.localPosition = Vector3.zero;
        }

        public void PlayGoldAdded()
        {
            GoldPickups.Play();
        }

        public void PlayGoldDropped()
        {
            GoldDrops.Play();
        }

        public void PlaySolved()
        {
            Solved.Play();
        }

        public global::Sound.SoundUI SoundUI => _soundUI;

        public void RegisterCustomHitSound(IAffectable target, CustomHitSounds sounds)
        {
            _customSounds[target] = sounds;
        }

        public void UnRegisterCustomHitSound(IAffectable target)
        {
            _customSounds.Remove(target);
        }

        public void PlayOnce(AudioClip audioClip, float volumeScale = 1)
        {
            // The clip does not start on the call. It is scheduled through Delay.For with an
            // argument of 4 and then played as a one-shot on the shared source.
            global::Common.Delay.For(4, () => _audioSource.PlayOneShot(audioClip, volumeScale));
        }

        public void PlayOnce(string path)
        {
            PlayOnce(ResourceManager.GetAudioClip(path));
        }

        public void PlayParry()
        {
            Parry.Play();
        }

        public void PlayHitRepel()
        {
            // A repel plays both a block clip and a repel clip.
            PlayBlock();
            PlayOnce(_repels.PickRandom());
        }

        public void PlayMiss(List<AudioClip> misses)
        {
            // A null or empty list plays nothing.
            if (misses.IsNullOrEmpty())
                return;
            PlayOnce(misses.PickRandom());
        }

        public void PlayBlock()
        {
            PlayOnce(_blocks.PickRandom());
        }

        public void PlayProjectileRepel()
        {
            // This plays on its own source right away instead of going through PlayOnce.
            ProjectileRepel.PlayOneShot(_projectileRepels.PickRandom());
        }

        public void PlayWoodStrong()
        {
            PlayOnce(_woodStrong.PickRandom());
        }

        public void PlayOrganicStrong()
        {
            PlayOnce(_organicStrong.PickRandom());
        }

        public void PlayMetalStrong()
        {
            PlayOnce(_metalStrong.PickRandom());
        }

        public void PlayDeath()
        {
            Death.Play();
        }

        public void ActivateDeepWaterEffect()
        {
            // Deep water turns on the effect held in the Riposte slot of SoundFxService.
            SoundFxService.Riposte.Active = true;
        }

        public void DectivateDeepWaterEffect()
        {
            SoundFxService.Riposte.Active = false;
        }
    }
}
