/*
 * A base for a hotbar slot component. It reads its hotkey through predicates passed to
 * SetHotKeyRequests, sends press, hold and release to virtual hooks for subclasses, and keeps a
 * cooldown overlay in step with the subclass's Cooldownable every frame. Zenject supplies the game
 * context and blackout through Construct. Start then writes the key label and calls Initialize
 * before OnStart. Update refreshes the overlay first and only then checks whether actions are
 * blocked.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.UI.UIControls;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace View.UI.QuickBar
{
    public abstract class QuickBarCell : MonoBehaviour, IPointerClickHandler
    {
        public KeyCode HotKey;
        public GameObject CellContent;
        public Image ImIcon;
        public CDOverlayController CDOverlay;
        public Image BackFrameFilled;
        public TextMeshProUGUI HotKeyText;
        public Color TextColorEmpty;
        public Color TextColorFilled;

        /// <summary>
        /// These stay null until SetHotKeyRequests runs, and the null-conditional calls in Update
        /// treat a missing predicate as not triggered.
        /// </summary>
        private Func<bool> HotKeyDown;
        private Func<bool> HotKeyUp;
        private Func<bool> HotKeyHolding;
        private IBlackout _blackout;
        private GameContext _game;

        protected abstract ICooldownable Cooldownable { get; }
        protected Player Player => Player.Get;

        [Inject]
        private void Construct(GameContext game, IBlackout blackout)
        {
            _blackout = blackout;
            _game = game;
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void OnStart()
        {
        }
        
        protected virtual void CleanUp()
        {
        }

        private void Start()
        {
            if (HotKeyText != null)
                HotKeyText.text = HotKey.ToString().Replace("Alpha", "").ToUpperInvariant();

            Initialize();
            OnStart();
        }

        private void Update()
        {
            // The overlay is refreshed before the block check, so the cooldown display keeps
            // moving while input is ignored.
            MonitorCdOverlay(Cooldownable);
            if (ActionsBlocked())
            {
                // If a hold is in effect when actions become blocked, it is ended here, so a
                // subclass is not left holding while its input is skipped.
                if (IsHoldingInEffect())
                    OnHotKeyHoldEnded();

                return;
            }

            // Down, holding and up are checked in that order each frame, and if several are true
            // in the same frame, each matching hook runs in turn.
            if (HotKeyDown?.Invoke() == true)
                OnHotKeyPressed();

            if (HotKeyHolding?.Invoke() == true)
                OnHotKeyHolding();

            if (HotKeyUp?.Invoke() == true)
                OnHotKeyHoldEnded();
        }

        private void OnDestroy()
        {
            CleanUp();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        protected virtual void OnHotKeyPressed()
        {
        }

        protected virtual void OnHotKeyHolding()
        {
        }

        protected virtual void OnHotKeyHoldEnded()
        {
        }

        public void SetHotKeyRequests(Func<bool> down, Func<bool> up, Func<bool> holding)
        {
            HotKeyDown = down;
            HotKeyUp = up;
            HotKeyHolding = holding;
        }

        /// <summary>
        /// Any single condition is enough to block input: a dead or stunned player, an active
        /// dialog, an active blackout, or a paused game.
        /// </summary>
        protected bool ActionsBlocked()
        {
            return Player.IsDead
                   || Player.State.IsStunned
                   || Game.HasActiveDialog
                   || _blackout.BlackoutActive
                   || _game.isPaused;
        }

        protected virtual bool IsHoldingInEffect()
        {
            return false;
        }

        /// <summary>
        /// A null overlay makes this a no-op, and a null cooldownable resets the overlay. A
        /// positive state from Game.Cooldowns activates the overlay and passes it both the full
        /// Cooldown and that state, while zero or less resets it.
        /// </summary>
        private void MonitorCdOverlay(ICooldownable cooldownable)
        {
            if (CDOverlay == null)
                return;
            if (cooldownable == null)
            {
                CDOverlay.Reset();
                return;
            }
            
            var state = Game.Cooldowns.GetCooldownState(cooldownable);
            if (state > 0)
            {
                CDOverlay.gameObject.SetActive(true);
                CDOverlay.SetCooldownState(cooldownable.Cooldown, state);
            }
            else
            {
                CDOverlay.Reset();
            }
        }
    }
}
