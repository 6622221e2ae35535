/*
 * Gates the hero's shield and dodge on stamina and drives the offhand holding skill.
 * TryActivateDefence charges the offhand's StaminaCost once and sets Defending. TryHoldDefence is
 * then checked repeatedly: while stamina stays above 1, it points the holding skill at the attack
 * found under the cursor; otherwise it releases the skill and drops Defending. Bringing the shield
 * up also sets IsRepelling for 0.2 seconds. The not-enough-stamina combat message is shown at most
 * once until a reset clears its flag.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Core.Selection;
using CodeBase.StaticData.Data;
using Gameplay.EffectProcessing.Items;
using Gameplay.GamePhysics;
using Infrastructure.InputService;
using UnityEngine;
using Assets.CodeBase.View.Controllers.MainCamera;

namespace View.Controllers.Hero {
    public class HeroDefense {
        private readonly Player _player;
        private readonly GearController _gear;
        private readonly InputService _inputService;
        private readonly IPhysicsCast _physicsCast;
        private readonly DodgeCostCalculator _dodgeCostCalculator = new DodgeCostCalculator();
        /// <summary>
        /// Cleared by a successful hold, by the start of each activation attempt and by
        /// AbortDefence, so the message can appear again after any of those.
        /// </summary>
        private bool _notEnoughStaminaMessageShown;
        /// <summary>
        /// Set by StartRepelling and cleared by a delayed callback 0.2 seconds later.
        /// </summary>
        public bool IsRepelling;
        private CameraController _cameras;

        public bool Defending { get; private set; }

        public HeroDefense(Player player, GearController gear, InputService inputService, IPhysicsCast physicsCast, CameraController cameras) {
            _cameras = cameras;
            _player = player;
            _gear = gear;
            _inputService = inputService;
            _physicsCast = physicsCast;
        }

        public void BringShield() {
            if (Defending) return;
            Defending = true;
            StartRepelling();
        }

        public void HideShield() {
            if (!Defending) return;
            Defending = false;
            AbortDefence();
        }
        
        public void ActivateDodgeSpell() {
            var dodgeCost = _dodgeCostCalculator.Calculate(_gear);
            // The calculator's result is read as a percentage of max stamina: with max stamina 200
            // and a cost of 15, the dodge needs 30 stamina.
            var staminaCost = _player.Stats.MaxStamina.Effective * dodgeCost / 100f;

            if (_player.Stats.Stamina < staminaCost) {
                ShowNotEnoughStaminaMessage();
                return;
            }

            if (_gear.DodgeSpell != null) {
                // Stamina is spent, and the durability-spender entity is created, only when
                // Activate reports success. A missing spell costs nothing.
                if (_gear.DodgeSpell.Activate()) {
                    CreateItemEntity.Empty()
                        .AddDurabilitySpender(Gameplay.EffectProcessing.Items.ItemAscension.ItemDurabilitySpender.Dodging);
                    _player.ReduceStamina(staminaCost);
                }
            }
        }

        public bool TryHoldDefence() {
            // Clears any current targeting selection while the shield is held.
            Selected.Targeting = null;
            Selected.TargetingItem = null;

            if (IsEnoughStaminaForHolding()) {
                _notEnoughStaminaMessageShown = false;
                var frontAttack = FrontAttack();
                _gear.HoldingSkill?.Hold(frontAttack?.Producer);
                return true;
            }

            _gear.HoldingSkill?.Release();
            // Drops Defending directly without AbortDefence, so the message flag stays set and the
            // message is not repeated.
            Defending = false;
            ShowNotEnoughStaminaMessage();
            return false;
        }

        private AttackEntity FrontAttack() {
            var cursor = _inputService.MousePosition;
            var point = _cameras.Camera.GameCamera.ScreenToWorldPoint(cursor);
            return _physicsCast.FrontAttackInRadius(point, _gear.Offhand.ShieldRadiusPx);
        }

        public bool TryActivateDefence() {
            if (Defending)
                return true;

            _notEnoughStaminaMessageShown = false;

            float staminaNeed = _gear.Offhand.StaminaCost;
            if (IsEnoughStaminaForActivateDef(staminaNeed)) {
                StartRepelling();
                Defending = true;
                // The activation cost is paid once here; holding afterwards only requires stamina
                // above 1.
                _player.ModifyStamina(-staminaNeed);
            }
            else {
                ShowNotEnoughStaminaMessage();
                // CursorShield subscribes its low-stamina parry to this event, so a failed
                // activation still opens a parry.
                _gear.HoldingSkill?.OnLowStaminaSkillUsed?.Invoke();
                Defending = false;
            }

            return Defending;
        }

        private void ShowNotEnoughStaminaMessage() {
            if (_notEnoughStaminaMessageShown)
                return;
            // Placed 100 units above the mouse position.
            Game.SceneTextMaker.CombatMessage(
                _inputService.MousePosition + new Vector2(0, 100f),
                "SceneMessag/NotEnoughStamina".LocalizeOrWarnAndUseTerm(),
                Color.gray, false);
            _notEnoughStaminaMessageShown = true;
        }

        /// <summary>
        /// Strictly greater than 1: at exactly 1 stamina, holding fails.
        /// </summary>
        private bool IsEnoughStaminaForHolding() => _player.Stats.Stamina > 1;
        private bool IsEnoughStaminaForActivateDef(float staminaNeed) => _player.Stats.Stamina >= staminaNeed;

        private void AbortDefence() {
            _gear.HoldingSkill?.Release();

            _notEnoughStaminaMessageShown = false;
        }

        private void StartRepelling() {
            if (IsRepelling) return;
            IsRepelling = true;
            // While the flag is set, repeated calls return early and do not schedule another
            // reset.
            Common.Delay.For(0.2f, () => IsRepelling = false);
        }
    }
}
