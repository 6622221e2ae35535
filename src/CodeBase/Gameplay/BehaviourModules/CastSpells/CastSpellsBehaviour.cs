/*
 * Builds runtime MonsterSpell objects from the serialized SpellSetups on start, then plays casts.
 * StartCast hooks ApplySpellEffects to the conductor's cast-point callback for the given index,
 * starts the casting animation and ends it after the spell's CastDuration. When the cast point
 * fires, ApplySpellEffects spawns the spell's effects on the picker's targets or at the hero's
 * position. The cast index is 1-based and also selects the spell from Spells. Every StartCast and
 * CleanUp removes the handler from all four callbacks first, so this module keeps at most one
 * subscription.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.Identifiers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Infrastructure.Identifiers;
using Mechanics;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
    public class CastSpellsBehaviour : BehaviourModule
    {
        /// <summary>
        /// StartCast(k) reads Spells[k - 1], so the order of these entries must match the cast
        /// indices.
        /// </summary>
        public List<SpellSetup> SpellSetups;

        /// <summary>
        /// 1-based index of the current cast. The parameterless cast-point callback reads it to
        /// find its spell.
        /// </summary>
        private int _activeCastIndex;
        protected List<MonsterSpell> Spells;
        private HeroController _hero;

        private IIdentifierService _identifiers;
        private ICooldownArbiter _cooldownArbiter;
        /// <summary>
        /// The subset of Spells whose Conditions list is non-empty, built once in OnStart.
        /// </summary>
        protected List<MonsterSpell> ConditionalSpells;

        [Inject]
        private void Construct(HeroController hero, EnemyPackController enemyPack, IIdentifierService identifiers, ICooldownArbiter cooldownArbiter)
        {
            _cooldownArbiter = cooldownArbiter;
            _identifiers = identifiers;
            _hero = hero;
        }
        
        protected override void OnStart()
        {
            base.OnStart();
            // Each setup gets a fresh identifier. The target picker and any conditions are
            // injected, and the picker receives the monster as owner, before the spell is ever
            // cast.
            Spells = SpellSetups.Select((SpellSetup setup) => new MonsterSpell(_identifiers.Next(Identity.MonsterSpell), setup, Monster, _cooldownArbiter)).ForEach((MonsterSpell spell) =>
            {
                spell.TargetPicker?.Do(Injected.Inject);
                spell.TargetPicker?.Do((SpellTargetPicker x) => x.SetOwner(Monster));

                if (!spell.Conditions.IsNullOrEmpty())
                {
                    spell.Conditions.ForEach(Injected.Inject);
                }
            }).ToList();
            ConditionalSpells = Spells.Where((MonsterSpell x) => !x.Conditions.IsNullOrEmpty()).ToList();
        }

        public void StartCast(int castIndex)
        {
            // Removes the handler left by a previous cast, so the cast point applies effects once
            // and only for this spell.
            UnsubscribeConductor();
            _activeCastIndex = castIndex;

            // Only indices 1 to 4 have a cast-point callback. Any other index subscribes nothing.
            switch (castIndex)
            {
                case 1:
                    Parent.Conductor.Cast1PointCallback += ApplySpellEffects;
                    break;
                case 2:
                    Parent.Conductor.Cast2PointCallback += ApplySpellEffects;
                    break;
                case 3:
                    Parent.Conductor.Cast3PointCallback += ApplySpellEffects;
                    break;
                case 4:
                    Parent.Conductor.Cast4PointCallback += ApplySpellEffects;
                    break;
            }

            Parent.Conductor.StartCasting(castIndex);
            // After CastDuration the conductor ends this cast. The handler stays subscribed until
            // the next StartCast or CleanUp.
            Spells[_activeCastIndex - 1].CastDuration.WithCoroutineFor(this, () =>
            {
                Parent.Conductor.EndCasting(castIndex);
            });
        }

        private void ApplySpellEffects()
        {
            // The callback carries no arguments, so the spell is found again through the stored
            // index.
            MonsterSpell spell = Spells[_activeCastIndex - 1];
            IEnumerable<EffectDescription> effects = spell.Effects;

            switch (spell.Target)
            {
                // Each target the picker returns gets every effect. Null targets are skipped in
                // ApplyEffectsOnTarget.
                case MonsterSpellTarget.DefinedByPicker:
                    foreach (IAffectable target in spell.TargetPicker.GetTargets())
                        ApplyEffectsOnTarget(effects, target);
                    break;
                case MonsterSpellTarget.HeroPosition:
                    ApplyEffectsOnPosition(effects, _hero.WorldPosition);
                    break;
                // These target kinds apply no effects in this method.
                case MonsterSpellTarget.EnemyPack:
                case MonsterSpellTarget.AttackArea:
                case MonsterSpellTarget.SpawnPoints:
                    break;
            }
        }
        
        /// <summary>
        /// The position is converted to Vector2, so its z component is dropped.
        /// </summary>
        private void ApplyEffectsOnPosition(IEnumerable<EffectDescription> effects, Vector3 worldPosition)
        {
            foreach (EffectDescription effect in effects)
                CreateEffectEntity.AsEffect(effect, Monster, (Vector2)worldPosition);
        }

        private void ApplyEffectsOnTarget(IEnumerable<EffectDescription> effects, IAffectable target)
        {
            if (target == null)
                return;

            foreach (EffectDescription effect in effects)
                CreateEffectEntity.AsEffect(effect, Monster, target);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            UnsubscribeConductor();
        }

        /// <summary>
        /// Removing a delegate that was never added has no effect, so all four callbacks can be
        /// cleared without checking which one is in use.
        /// </summary>
        private void UnsubscribeConductor()
        {
            Parent.Conductor.Cast1PointCallback -= ApplySpellEffects;
            Parent.Conductor.Cast2PointCallback -= ApplySpellEffects;
            Parent.Conductor.Cast3PointCallback -= ApplySpellEffects;
            Parent.Conductor.Cast4PointCallback -= ApplySpellEffects;
        }
    }
}
