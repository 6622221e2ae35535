/*
 * Sound playback: picks a hit sound for a target and damage origin, lets targets register custom
 * hit sounds, plays one-shot combat and UI cues, adds audio sources and toggles a deep-water
 * effect.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Mechanics;
using Sound;
using UnityEngine;

namespace Assets.CodeBase.Sound
{
    public interface ISoundService
    {
        global::Sound.SoundUI SoundUI { get; }
        void PickAndPlayBy(IAffectable target, DamageOrigin damageOrigin);
        void AddAudioSource(AudioSource source);
        void PlayGoldAdded();
        void PlaySolved();
        void RegisterCustomHitSound(IAffectable target, CustomHitSounds sounds);
        void UnRegisterCustomHitSound(IAffectable target);
        void PlayOnce(string path);
        void PlayParry();
        void PlayHitRepel();
        void PlayMiss(List<AudioClip> misses);
        void PlayBlock();
        void PlayProjectileRepel();
        void PlayDeath();
        void ActivateDeepWaterEffect();
        void DectivateDeepWaterEffect();
    }
}
