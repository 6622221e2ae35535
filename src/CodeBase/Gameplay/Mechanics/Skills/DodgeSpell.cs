/*
 * A dodge skill that runs on timers. Activate immediately spawns FX and plays a sound. After
 * WindUpDelay it flags an entity, makes the caster invulnerable and effect-immune, and deactivates
 * the hero's hit detector. After Duration those are reversed, and after a further Cooldown _active
 * is cleared. _active blocks reactivation for the whole chain, which is 0.1 + 0.35 + 0.3 = 0.75 s
 * with the defaults.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using CodeBase.View.Controllers.Hero;
using Common;
using Mechanics;
using UnityEngine;
using View.TechArt;
using Object = UnityEngine.Object;
using static Assets.CodeBase.Common.Game;

namespace CodeBase.Gameplay.Mechanics.Skills
{
    public class DodgeSpell : Assets.CodeBase.Gameplay.Mechanics.Skills.Spell
    {
        public GameObject FxPrefab;
        public SpellMetadata Metadata;

        /// <summary>
        /// Returns the first effect icon, or null when Metadata or its list is null or empty.
        /// </summary>
        public override Sprite DisplayEffectIcon =>
            Metadata?.EffectsMetadata?.Select(x => x.Icon).FirstOrDefault();

        public float WindUpDelay = 0.1f;
        public float Cooldown = 0.3f;
        public float Duration = 0.35f;

        /// <summary>
        /// True for the entire wind-up, dodge and cooldown span, not only during the cooldown
        /// delay.
        /// </summary>
        public bool OnCooldown => _active;

        private bool _active;

        public bool Activate()
        {
            if (_active) return false;
            _active = true;
            PlayFx();
            Delay.For(WindUpDelay, delegate
            {
                CreateEntity.Empty().isDodgeSpellUsed = true;
                MakeCasterInvincible();
                DelayedEndInvincibility(PutOnCooldown);
            });
            return true;
        }

        private void PlayFx()
        {
            InstantiatedFx();
            Assets.CodeBase.Common.Game.Sound.PlayOnce("Common/SoundFx/spells/disappear");
        }

        private void MakeCasterInvincible()
        {
            Caster.State.SetInvulnerableByDodge(true);
            Caster.State.SetEffectImmuneByDodge(true);
            Hero.HitDetector.DeactivateGameObject();
        }

        private void DelayedEndInvincibility(System.Action andThen)
        {
            Delay.For(Duration, delegate
            {
                Caster.State.SetInvulnerableByDodge(false);
                Caster.State.SetEffectImmuneByDodge(false);
                Hero.HitDetector.ActivateGameObject();
                // The continuation runs only after invincibility has ended, so the cooldown is
                // measured from the end of the dodge.
                andThen();
            });
        }

        private void PutOnCooldown()
        {
            Delay.For(Cooldown, () => { _active = false; });
        }

        private GameObject InstantiatedFx()
        {
            // Parented to the caster's appearance so the FX follows the caster, with a component
            // that turns it toward the player's direction.
            var fx = Object.Instantiate(FxPrefab, Caster.Appearance.transform);
            fx.AddComponent<RotateToPlayerDirection>().Initialize(Caster.Appearance);
            return fx;
        }
    }
}
