/*
 * Turns string keys into enemy sounds. OnAwake falls back to the parent's EnemySound when no Sound
 * is assigned. PlaySound parses the key into EnemySoundClip and forwards it, and logs a warning
 * for keys that match no enum member.
 */
using CodeBase.Gameplay.BehaviourModules;
using JetBrains.Annotations;
using UnityEngine;

namespace View.Controllers.Enemies.Sound {
    public class EnemySoundConductor : EnemyDependant {
        public EnemySound Sound;

        protected override void OnAwake() {
            base.OnAwake();
            if (Sound == null)
                Sound = Parent.Sound;
        }

        [UsedImplicitly]
        public void PlaySound(string soundClipKey) {
            if (Sound == null)
                return;

            // Parsing ignores case. It plays through the Sound field that
            // was checked above.
            if (System.Enum.TryParse(soundClipKey, true, out EnemySoundClip soundClip))
                Sound.Play(soundClip);
            else
                Debug.LogWarning($"Requested sound key {soundClipKey} is not supported");
        }
    }
}
