/*
 * Makes an immortal enemy react to electric damage from effects. It signals an observer, spawns a
 * collect effect, sets the collect animation trigger and activates every linked transmitter. At
 * Start the transmitters get staggered activation delays, so they fire one after another.
 */
using System.Collections.Generic;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Gameplay.Combat.Attacks;
using JetBrains.Annotations;
using Mechanics;
using Sirenix.Utilities;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.LightningTech
{
    public class LightningCollector : EnemyDependant
    {
        public GameObject CollectedFxPrefab;
        public Animator Animator;
        public EffectDamageObserver Observer;
        public float TransmitterDelayStep = 0.1f;
        public List<LightningTransmitter> Transmitters;
        private readonly int _collectHash = Animator.StringToHash("collect");

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += CheckAffected;

            Monster.Immortalize();

            if (!Transmitters.IsNullOrEmpty())
                for (var i = 0; i < Transmitters.Count; i++) 
                    Transmitters[i].ActivationDelay = i * TransmitterDelayStep;
        }

        [UsedImplicitly]
        public void PlayCollect()
        {
            Injected.Instantiate(CollectedFxPrefab, transform.position, Quaternion.identity);
            Animator.SetTrigger(_collectHash);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Monster.DamageTaken -= CheckAffected;
        }

        private void CheckAffected(TakenDamage takenDamage)
        {
            // Direct hits and non-electric effect damage are ignored.
            if(takenDamage.Origin != DamageOrigin.Effect || !takenDamage.IsElectric)
                return;
            
            Observer.RaiseAffected();
            PlayCollect();

            if (Transmitters.IsNullOrEmpty())
                return;
            
            foreach (LightningTransmitter transmitter in Transmitters) 
                transmitter.PlayActivate();
        }
    }
}
