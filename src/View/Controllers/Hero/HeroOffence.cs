/*
 * Gates hero attacks and records the source of damage the hero takes. The constructor subscribes
 * to Player.DamageTaken, and CleanUp must be called to remove that handler. Charge checks
 * CanAttack with the attack-speed check skipped, then requests a charge from the attack service
 * and shows the strong-charge cursor. ReleaseCharge only discards the cursor charge. CanAttack
 * refuses when attacks are blocked or the hero is stunned, when a holding skill is active, or when
 * the attack-speed interval has not elapsed. Otherwise it defers to whether the battle has hits
 * available.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.Gear;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;
using Cursor = Assets.CodeBase.View.UI.Cursor;

namespace View.Controllers.Hero {
    public class HeroOffence {
        private readonly Player _player;
        private readonly HeroController _hero;
        private readonly GearController _gear;
        private readonly View.SceneText.SceneTextMaker _textMaker;
        private float _lastHitTime;
        private IHeroAttackService _heroAttackService;
        private float _lastAttackTime;

        public HeroOffence(HeroController hero, Player player, GearController gear, View.SceneText.SceneTextMaker textMaker, IHeroAttackService heroAttackService) {
            _heroAttackService = heroAttackService;
            _player = player;
            _hero = hero;
            _player.DamageTaken += HeroDamageTaken;
            _gear = gear;
            _textMaker = textMaker;
        }

        public void Update(Vector3 scrPos) {
            WatchAttack(scrPos);
        }

        public void CleanUp() => _player.DamageTaken -= HeroDamageTaken;

        public void Charge(Vector2 scrPos) {
            if (!CanAttack(scrPos, true)) return;
            
            _heroAttackService.RequestCharge();
            
            Cursor.ChargeStrong();
        }

        public void ReleaseCharge(Vector2 scrPos) {
            Cursor.DiscardCharge();
        }

        private bool CanAttack(Vector2 scrPos, bool ignoreAttackSpeed = false) {
            // Only this refusal shows a combat message; the other refusals below return false
            // silently.
            if (_player.Stats.State.AttackIsBlocked || _player.State.IsStunned) {
                _textMaker.CombatMessage(
                    scrPos,
                    "SceneMessag/CannotAttackNow".LocalizeOrWarnAndUseTerm(),
                    Color.gray,
                    false);
                return false;
            }

            // A missing holding skill counts as inactive.
            if ((_gear.HoldingSkill?.IsActive ?? false))
                return false;

            // The effective AttackSpeed acts as a minimum interval. With 0.8 and a last hit at
            // 10.0, an attack is refused at 10.5 and allowed at 10.9.
            if (
                !ignoreAttackSpeed
                && Game.Time.Current - _lastHitTime <= _player.Stats[StatsMain.AttackSpeed].Effective
            ) return false;

            return Game.Battle.HitsAvailable();
        }

        private void WatchAttack(Vector3 scrPos) {
        }

        private void HeroDamageTaken(TakenDamage takenDamage) {
            // Damage that was fully absorbed (zero or less) leaves the recorded last damage source
            // unchanged.
            if (takenDamage.ActualDamage <= 0)
                return;

            _hero.HeroEntity.ReplaceLastDamageSource(takenDamage.LastSource);
        }
    }
}
