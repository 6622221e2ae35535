/*
 * Exposes two hooks, marked as called implicitly: one sets the animator's emit trigger and the
 * other asks the linked Spawner to spawn.
 */
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.LightningTech
{
    public class LightningEmitter : ControllerBase
    {
        public Spawner Spawner;
        public Animator Animator;
        private readonly int _emitHash = Animator.StringToHash("emit");

        [UsedImplicitly]
        public void Emit() => Animator.SetTrigger(_emitHash);
        
        [UsedImplicitly]
        public void Spawn() => Spawner.Spawn();
    }
}
