/*
 * Makes a leech attack on a cooldown. Each frame, once AttackCooldown seconds have passed since
 * the last attack and any collider on AffectedLayers lies within ActivateRange, it triggers the
 * attack animation. OnAttackFrame then applies the configured effect to the player with
 * EffectValue, but only if the AoE overlap at the scaled effect range finds something.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Common;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Creatures.Leech
{
    [RequireComponent(typeof(LeechConductor))]
    public class LeechAttack : EnemyDependant
    {
        public EffectTypeId EffectTypeId;
        public float ActivateRange = 2f;
        public float EffectRange;
        public FloatValue EffectValue = new(10f);
        public float AttackCooldown = 2f;
        /// <summary>
        /// A single-slot buffer is enough, because only whether any collider is found matters.
        /// </summary>
        private readonly Collider2D[] _cache = new Collider2D[1];
        public LayerMask AffectedLayers;
        private LeechConductor _conductor;

        private float _lastTimeAttack;

        protected override void OnAwake()
        {
            base.OnAwake();
            _conductor = GetComponent<LeechConductor>();
        }

        public override void Update()
        {
            base.Update();
            if (Monster.IsDead)
                return;

            float now = Time.time;
            // With a cooldown of 2, an attack at time 10 blocks new attacks until 12.
            // _lastTimeAttack starts at 0, so the first attack can happen once Time.time reaches
            // the cooldown.
            if (now - _lastTimeAttack < AttackCooldown)
                return;

            if (NobodyAround())
                return;

            // The timestamp is updated only when an attack actually starts, so frames with nobody
            // nearby do not restart the cooldown.
            _lastTimeAttack = now;
            _conductor.Attack();
        }

        private bool NobodyAround() =>
            Physics2D.OverlapCircleNonAlloc(transform.position, ActivateRange, _cache, AffectedLayers.value) == 0;

        /// <summary>
        /// Has no C# caller. UsedImplicitly marks it as invoked by name.
        /// </summary>
        [UsedImplicitly]
        private void OnAttackFrame()
        {
            // EffectRange is multiplied by 100 before the overlap test, so 1.5 becomes 150.
            float rangeForActualEffect = EffectRange * 100f;
            if (AoeSystem.Overlap(transform.position, rangeForActualEffect) == 0)
                return;

            // The effect's value is replaced with EffectValue after creation.
            CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(EffectTypeId), Parent.Affectable, Player)
                .ReplaceEffectValue(EffectValue.Value());
        }
    }
}
