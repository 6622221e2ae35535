/*
 * Drives a sprite's dissolve shader value from the monster's missing health and reacts to fire.
 * Each frame it sets _DissolveColor to one minus the HP fraction. The first time a FireDot status
 * is present, it switches on the optional custom burn effect. Fire damage that hits the living
 * monster while it has no FireDot applies a BurnAmplify status. That handler is attached in
 * OnStart and removed in OnDestroying.
 */
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using static Assets.CodeBase.StaticData.EntityIds.EffectKind;
using static Assets.CodeBase.StaticData.EntityIds.EffectTypeId;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class BurnableObject : EnemyDependant
    {
        public GameObject CustomBurnFx;
        private Material _material;
        private readonly int DissolveColorHash = Shader.PropertyToID("_DissolveColor");

        private bool _burning;

        protected override void OnAwake()
        {
            base.OnAwake();

            // Reading .material gives this renderer its own material instance, so the dissolve
            // value does not spread to other sprites.
            _material = GetComponent<SpriteRenderer>().material;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += OnDamageTaken;
        }

        public override void Update()
        {
            base.Update();
            MonitorBurnForCustomFx();
            // If CurrentHpPercentage is 0.75, dissolve becomes 0.25, so the value rises as health
            // falls.
            var dissolve = 1 - Monster.CurrentHpPercentage;
            _material.SetFloat(DissolveColorHash, dissolve);
        }

        private void MonitorBurnForCustomFx()
        {
            if (!_burning && CustomBurnFx != null && Monster.HasStatusOfKind(FireDot))
            {
                _burning = true;
                CustomBurnFx.SetActive(true);
            }
        }

        private void OnDamageTaken(TakenDamage dmg)
        {
            // Once the custom burn effect is on, fire hits no longer apply BurnAmplify.
            if (_burning) return;
            if (!Monster.IsDead && dmg.Element == Element.Fire && !Monster.HasStatusOfKind(FireDot))
                StatusBuilder.ApplyStatus(EffectDescription.FromId(Assets.CodeBase.StaticData.EntityIds.EffectTypeId.BurnAmplify), dmg.LastSource?.Affectable ?? EnvironmentProducer.Instance, Monster, int.MinValue);
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            Monster.DamageTaken -= OnDamageTaken;
        }
    }
}
