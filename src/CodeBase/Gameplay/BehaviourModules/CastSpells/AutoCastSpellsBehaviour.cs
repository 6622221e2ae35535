/*
 * Casts monster spells automatically. On each Act, if the conductor is in Idle or Hit, it picks a
 * ready spell, starts its cast through the base class and puts that spell on cooldown. Spells with
 * conditions are tried first. IsReady lets the module act only while the parent is active, the
 * player is alive, the monster is neither stunned nor silenced, and the cooldown is up.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using Gameplay.EffectProcessing.Infrastructure.Systems;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
    public class AutoCastSpellsBehaviour : CastSpellsBehaviour
    {
        public float CastCooldown
        {
            get => Cooldown;
            set => Cooldown = value;
        }

        public override void Update()
        {
            base.Update();

            // While stunned or silenced, RewindupCooldown is called every frame, not only after
            // Act.
            if (Monster.State.IsStunned || Monster.State.IsSilenced)
                RewindupCooldown();
        }

        public override void Act()
        {
            base.Act();
            if (Parent.Conductor.IsInState(global::Mechanics.EnemyState.Idle)
                || Parent.Conductor.IsInState(global::Mechanics.EnemyState.Hit))
            {
                MonsterSpell spell = PickSpell();

                if (spell != null)
                {
                    StartCast(spell.CastIndex);
                    spell.PutOnCooldown();
                }
            }

            RewindupCooldown();
        }

        private MonsterSpell PickSpell()
        {
            // A random ready conditional spell wins. If none is ready, PickRandom yields null and
            // the choice falls back to any ready spell.
            if (!ConditionalSpells.IsNullOrEmpty())
            {
                MonsterSpell conditional = ConditionalSpells
                    .Where(x => x.IsReady())
                    .PickRandom();

                if (conditional != null)
                    return conditional;
            }

            return RandomReadySpell();
        }

        private MonsterSpell RandomReadySpell() =>
            Spells
                .Where(x => x.IsReady())
                .PickRandom();

        public override bool IsReady() =>
            Parent.IsActive
            && !Player.IsDead
            && !Monster.State.IsStunned
            && !Monster.State.IsSilenced
            && CooldownIsUp();
    }
}
