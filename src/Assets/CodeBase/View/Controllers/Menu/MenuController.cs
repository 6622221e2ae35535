/*
 * Turns menu button clicks and hotkey releases into gameplay state changes. While enabled, each
 * menu item with a button gets a click listener, and every Update the items are checked for a
 * released hotkey. Both paths go through SetActive to EnterState, which maps the item id onto the
 * injected state machine. Battle view enters the playing state only if it is not already active,
 * while gear and map toggle against the playing state. Construct must have run before any click or
 * hotkey, because EnterState uses the machine.
 */
using System;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Abstract;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Menu
{
    public class MenuController : ControllerBase
    {
        public MenuItem[] MenuItems;
        private GameplayStateMachine _stateMachine;

        /// <summary>
        /// Zenject calls this method through method injection and supplies the state machine.
        /// </summary>
        [Inject]
        private void Construct(GameplayStateMachine stateMachine)
        {
            _stateMachine = stateMachine;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            for (int i = 0; i < MenuItems.Length; i++)
            {
                // Copying the item into a loop-local variable gives each lambda its own item.
                // Capturing i instead would make every listener see the final index, which is past
                // the end of the array.
                MenuItem menuItem = MenuItems[i];
                // Unity's Object bool test is false for a missing or destroyed button. Such items
                // get no click listener but can still be reached by hotkey.
                if (menuItem.Button)
                    menuItem.Button.onClick.AddListener(() => { SetActive(menuItem.MenuItemId); });
            }
        }

        protected override void OnDisabled()
        {
            // Clearing listeners on disable keeps a later OnEnabled from stacking a second
            // listener on each button.
            foreach (MenuItem menuItem in MenuItems)
                if (menuItem.Button)
                    menuItem.Button.onClick.RemoveAllListeners();

            base.OnDisabled();
        }

        public override void Update()
        {
            ListenHotKeys();
        }

        private void ListenHotKeys()
        {
            foreach (MenuItem menuItem in MenuItems)
                if (Input.GetKeyUp(menuItem.HotKey))
                {
                    SetActive(menuItem.MenuItemId);
                    // Only the first item in array order whose key was released this frame acts.
                    // Later items with the same key are ignored.
                    return;
                }
        }

        private void SetActive(MenuItemId itemId)
        {
            EnterState(itemId);
        }

        private void EnterState(MenuItemId menuItemId)
        {
            switch (menuItemId)
            {
                case MenuItemId.BattleView:
                    _stateMachine.EnterIfNotAlready<PlayingState>();
                    break;
                case MenuItemId.Gear:
                // Pressing Gear again while in GearState returns to PlayingState, so the button
                // works as a toggle.
                if (_stateMachine.InState<GearState>()) 
                    _stateMachine.Enter<PlayingState>();
                
                else if (!_stateMachine.InState<GearState>())
                    _stateMachine.Enter<GearState>();
                
                    break;
                case MenuItemId.Map:
                // Works as a toggle, the same way as Gear.
                if (_stateMachine.InState<MapState>()) 
                    _stateMachine.Enter<PlayingState>();
                
                else if (!_stateMachine.InState<MapState>())
                    _stateMachine.Enter<MapState>();
                
                    break;
                case MenuItemId.Settings:
                    break;
                default:
                    // An id outside the listed cases throws instead of being silently ignored.
                    throw new ArgumentOutOfRangeException(nameof(menuItemId), menuItemId, null);
            }
        }
    }

    /// <summary>
    /// Serializable lets Unity show and store each MenuItems entry in the inspector.
    /// </summary>
    [Serializable]
    public class MenuItem
    {
        public MenuItemId MenuItemId;
        public UnityEngine.UI.Button Button;
        public KeyCode HotKey;
    }
}
