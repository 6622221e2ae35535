/*
 * Controls a leech creature. It walks toward the hero when ChaseHero is set and the hero is within
 * LookingDistance, stops when the hero leaves that range, and plays a hit reaction on damage. Fire
 * damage applies a BurnAmplify status unless a FireDot status is already present. Once a FireDot
 * is detected, the leech enters burning mode for good: its hit detector goes off, its
 * invulnerability counter rises, it stops walking and its burn fx turn on. Animation events then
 * move it, detach its burn particles and destroy the object.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Infrastructure;
using CodeBase.View.Controllers.Hero;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Creatures.Leech
{
    public class LeechCreature : EnemyDependant
    {
        /// <summary>
        /// Set once and never cleared. While it is set, damage reactions and the movement logic in
        /// Update are skipped.
        /// </summary>
        private bool _burning;
        public LeechConductor LeechConductor;
        public float LookingDistance = 6f;

        public GameObject BurnFx;

        private ParticleSystem _burnParticles;

        private HeroController _hero;

        public bool ChaseHero;

        [Inject]
        private void Construct(HeroController hero)
        {
            _hero = hero;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Turns off the generic effect fx and effect messages for this creature.
            Graphics.NoEffectFx = true;
            Parent.HideEffectMessages = true;
            Parent.MonsterKilled += OnKilled;
            Monster.DamageTaken += OnDamageTaken;
            _burnParticles = BurnFx.GetComponent<ParticleSystem>();
        }

        private void OnKilled(MonsterKilledArgs killedArgs)
        {
            LeechConductor.ResetAll();
            LeechConductor.Death();
        }

        private void OnDamageTaken(TakenDamage dmg)
        {
            // A burning or dead leech ignores damage entirely.
            if (_burning || Monster.IsDead)
                return;
            
                
            LeechConductor.Hit();
                
            
            // Only fire damage can start a burn.
            if (dmg.Element != Element.Fire)
                return;


            // An active FireDot means the burn has already started, so BurnAmplify is not applied
            // again.
            if (Monster.HasStatusOfKind(EffectKind.FireDot))
                return;

            // When the damage has no last source, the status is credited to the environment
            // producer.
            StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.BurnAmplify),
                dmg.LastSource?.Affectable ?? EnvironmentProducer.Instance, Monster);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // When re-enabled while burning, the burn animation trigger is set again.
            if (_burning)
                LeechConductor.Burn();
        }

        public override void Update()
        {
            base.Update();
            if (Monster == null || _burning)
                return;

            float distance = DistanceToHero();
            // Example with LookingDistance 6: at distance 3 StartWalking is called. At 0.4 it is
            // no longer called, but the walk bool stays on until the distance exceeds 6.
            if (ChaseHero && HeroIsAround(distance) && !HeroReached(distance))
            {
                transform.Turn(true);
                StartWalking();
            }

            if (!HeroIsAround(distance))
                StopWalking();

            MonitorBurning();
        }

        private void MonitorBurning()
        {
            // Burning begins only after a FireDot status exists, whatever its source.
            if (!Monster.HasStatusOfKind(EffectKind.FireDot))
                return;

            _burning = true;
            LeechConductor.Burn();
            Parent.HitDetector.DeactivateGameObject();
            // This is a counter, so invulnerability from other sources is kept.
            Monster.State.InvulnerableModifier++;
            StopWalking();
            BurnFx.SetActive(true);
        }

        public void StartWalking()
        {
            LeechConductor.Walk(true);
        }

        public void StopWalking()
        {
            LeechConductor.Walk(false);
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            Parent.MonsterKilled -= OnKilled;
            Monster.DamageTaken -= OnDamageTaken;
        }

        [UsedImplicitly]
        private void MoveX(float x)
        {
            Vector3 pos = transform.position;
            // Scaled by lossyScale.x, so a mirrored leech moves the other way. For example, x of
            // 0.2 with a scale of -1 moves it by -0.2.
            pos.x += x * transform.lossyScale.x;
            transform.position = pos;
        }

        [UsedImplicitly]
        private void FinalizeBurn()
        {
            // The particles are unparented so they outlive the creature, given a one-second
            // SelfDestruct, and stopped together with their children.
            _burnParticles.transform.SetParent(null);
            _burnParticles.AddComponent<SelfDestruct>().With(x => x.SetFuseTime(1f));
            _burnParticles.Stop(true);
        }

        [UsedImplicitly]
        private void DestroyCreature()
        {
            // Destroys the whole GameObject, including the Monster's handlers. OnDestroying
            // removes the subscriptions.
            Destroy(gameObject);
        }

        private bool HeroIsAround(float distanceToHero)
        {
            return distanceToHero <= LookingDistance;
        }

        /// <summary>
        /// The hero counts as reached within 0.5 units.
        /// </summary>
        private bool HeroReached(float distanceToHero) =>
            distanceToHero <= 0.5f;


        private float DistanceToHero() =>
            transform.position.XDistanceTo(_hero.WorldPosition);
    }
}
