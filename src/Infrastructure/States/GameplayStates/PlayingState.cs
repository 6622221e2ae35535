/*
 * Normal gameplay state. Enter enables combat, enemy UI and common item drop, unless a dialog is
 * active, in which case it switches to DialogState instead. Exit disables those three, clears the
 * selected spell and targeting, emits a target-unlock entity and deactivates the hero-defence
 * cursor mode. Update opens the pause menu on Escape and the inventory on B or Tab, but only while
 * no curtain or blackout is showing.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Items.DropArea;
using Assets.CodeBase.View.Core.Selection;
using Infrastructure.InputService;
using Assets.Entitas;
using Assets.Plugins.States;
using UnityEngine;
using Zenject;

namespace Infrastructure.States.GameplayStates
{
    public class PlayingState : IGameplayState, IState, IUpdatable
    {
        private readonly GameplayStateMachine _stateMachine;
        private readonly Battle _battle;
        private readonly DropArea _dropArea;
        private readonly StickCursorModeStack _cursorModeStack;
        private readonly LoadingCurtain _loadingCurtain;
        private readonly IBlackout _blackout;
        /// <summary>
        /// Injected by the Zenject id DefendHero, so a binding with that id must exist.
        /// </summary>
        private readonly RubberStickCursorMode _defenceCursorMode;

        public PlayingState(
            GameplayStateMachine stateMachine,
            Battle battle,
            DropArea dropArea,
            StickCursorModeStack cursorModeStack,
            LoadingCurtain loadingCurtain,
            IBlackout blackout,
            [Inject(Id = "DefendHero")] RubberStickCursorMode defenceCursorMode)
        {
            _defenceCursorMode = defenceCursorMode;
            _cursorModeStack = cursorModeStack;
            _loadingCurtain = loadingCurtain;
            _blackout = blackout;
            _dropArea = dropArea;
            _battle = battle;
            _stateMachine = stateMachine;
        }

        public void Enter()
        {
            // Returns before anything is enabled, so combat and drops stay as they were when
            // DialogState takes over.
            if (Game.HasActiveDialog)
            {
                _stateMachine.Enter<DialogState>();
                return;
            }

            _battle.CombatAllowed = true;
            EnemyUI.Visible = true;
            _dropArea.AllowCommonDrop = true;
        }

        public void Exit()
        {
            _battle.CombatAllowed = false;
            EnemyUI.Visible = false;
            Selected.Spell = null;
            Selected.Targeting = null;
            Selected.TargetingItem = null;

            _dropArea.AllowCommonDrop = false;
            // A bare entity carrying only the isUnlockTargets flag, created as a one-off signal.
            CreateEntity.Empty().isUnlockTargets = true;
            _cursorModeStack.Deactivate(_defenceCursorMode);
        }

        public void Update()
        {
            // Keys are ignored during loading and blackout transitions, so no menu can open
            // mid-transition.
            if (_loadingCurtain.ActiveCurtain)
            {
                return;
            }

            if (_blackout.BlackoutActive)
            {
                return;
            }

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                _stateMachine.Enter<PauseMenuState>();
            }

            // Not an else-if: if Escape and B or Tab are released in the same frame, both
            // transitions run and the inventory is entered last.
            if (Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.Tab))
            {
                _stateMachine.Enter<InventoryState>();
            }
        }
    }
}
