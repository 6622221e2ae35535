/*
 * Sets the activate animation trigger after ActivationDelay. LightningCollector staggers this
 * delay by index, so a row of transmitters lights up in sequence.
 */
using Assets.CodeBase.View.Controllers;
using Common;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.LightningTech
{
    public class LightningTransmitter : ControllerBase
    {
        public Animator Animator;
        public float ActivationDelay = 0f;
        private readonly int _activateHash = Animator.StringToHash("activate");

        [UsedImplicitly]
        public void PlayActivate() => 
            Delay.WithCoroutineFor(ActivationDelay).Done(() => Animator.SetTrigger(_activateHash));
    }
}
