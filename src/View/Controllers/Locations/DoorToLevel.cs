/*
 * Handles a clickable door that moves the hero to another scene once it is unlocked. Pointer
 * events from PointerInteractor drive the hover state and clicks. A click on an unlocked door
 * disables hero input, waits BlackoutDelay seconds and plays a one-way blackout through the fx
 * service. It then re-enables input and enters LoadSceneState with Level and this door's position.
 * A locked door instead opens when OpensWithoutKey is set, takes the key item when the player
 * holds it, or shows the lock message in red.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Fx;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Infrastructure.States.GameStates.ExtraPaylodLoading;
using UnityEngine;
using View.Controllers.Locations;
using Zenject;

namespace View.Controllers.Locations
{
    public class DoorToLevel : Lock
    {
        public SpriteRenderer SpriteRenderer;
        
        /// <summary>
        /// Must be assigned in the scene, because OnAwake and CleanUp subscribe and unsubscribe on
        /// it without a null check.
        /// </summary>
        public PointerInteractor PointerInteractor;
        /// <summary>
        /// Scene name for the transfer; it is paired with this door's own world position to build
        /// the PositionOnLevel target.
        /// </summary>
        public string Level;
        public GameObject Hover;
        /// <summary>
        /// Seconds between disabling hero input and starting the blackout; 0 starts the blackout
        /// through Delay.For with no wait.
        /// </summary>
        public float BlackoutDelay = 0;

        private IFxService _gameFx;
        private GameStateMachine _gameStateMachine;

        [Inject]
        private void Construct(GameStateMachine gameStateMachine, IFxService gameFx, Battle battle)
        {
            _gameStateMachine = gameStateMachine;
            _gameFx = gameFx;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            
            PointerInteractor.Clicked += Clicked;
            PointerInteractor.PointerEntered += PointerEntered;
            PointerInteractor.PointerExited += PointerExited;
        }
        
        public override void CleanUp()
        {
            base.CleanUp();
            ProgressService.Unregister(this);

            PointerInteractor.Clicked -= Clicked;
            PointerInteractor.PointerEntered -= PointerEntered;
            PointerInteractor.PointerExited -= PointerExited;
        }

        /// <summary>
        /// The open animation is only played while the object is active in the hierarchy; otherwise
        /// the visuals jump straight to the unlocked last frame.
        /// </summary>
        public override void UnlockAndOpen()
        {
            base.UnlockAndOpen();
            Unlock();
            
            if(gameObject.activeInHierarchy)
                OpenFx.Play();
            else
                SetVisualsLocked(false);
        }

        /// <summary>
        /// Hero input stays disabled from here until the blackout's Done callback, so the player
        /// cannot move during the delay and the fade.
        /// </summary>
        public void Traverse()
        {
            Hero.Inputs.Disable();
            Common.Delay.For(BlackoutDelay, BlackoutAndTraverse);
        }
        
        public void SetHidden(bool hide) =>
            Hidden = hide;

        /// <summary>
        /// Locked shows the first frame of the open effect and unlocked shows the last, so the
        /// static state matches the start or end of the animation.
        /// </summary>
        public override void SetVisualsLocked(bool locked)
        {
            if (locked)
                OpenFx.SetFirstFrame();
            else
                OpenFx.SetLastFrame();
        }
        
        private void UnlockAndWithdrawKey()
        {
            Inventory.TakeItem(Key);
            UnlockAndOpen();
        }

        private void BlackoutAndTraverse() =>
            _gameFx
                .ShowOneWayBlackout()
                .Done(() =>
                {
                    Hero.Inputs.Enable();
                    _gameStateMachine.Enter<LoadSceneState, LoadSceneConfig> 
                        (new LoadSceneConfig(new PositionOnLevel(Level, transform.position.AsVectorData())));
                });

        /// <summary>
        /// Hover is ignored while hidden or during a dialog. Both the shared static
        /// Lock.HasPointerOver and this door's own flag are set, and the Hover object is optional.
        /// </summary>
        public void PointerEntered()
        {
            if (Hidden || Game.HasActiveDialog)
                return;
            
            Lock.HasPointerOver = true;
            _pointerOver = true;
            
            if (Hover)
                Hover.SetActive(true);
        }

        /// <summary>
        /// Unlike entering, exiting does not check for a dialog, so hover that began before a
        /// dialog opened is still cleared.
        /// </summary>
        public void PointerExited()
        {
            if (Hidden)
                return;
            
            Lock.HasPointerOver = false;
            _pointerOver = false;
            
            if (Hover)
                Hover.SetActive(false);
        }

        /// <summary>
        /// The checks run in a fixed order: blocking conditions, then traverse if unlocked, keyless
        /// open, key open, and finally the lock message. A door that gets unlocked by this click
        /// does not traverse until it is clicked again.
        /// </summary>
        private void Clicked()
        {
            if (Game.HasActiveDialog || Battle.HasBegan || Player.IsDead || IsPlayerTooFar() || Hidden)
                return;

            if (!Locked)
            {
                Traverse();
                return;
            }

            if (OpensWithoutKey)
            {
                UnlockAndOpen();
                return;
            }

            if (PlayerHasKey())
            {
                UnlockAndWithdrawKey();
                return;
            }

            SceneTextMaker.ObjectMessage(LockMessage(), Color.red, transform.position);
        }
    }
}
