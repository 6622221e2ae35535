/*
 * Controls a locked gate that blocks movement until it is opened and leads nowhere afterwards. A
 * click only acts while the gate is locked: it opens without a key, opens and takes the key item,
 * or shows the lock message. Opening plays the open effect and, one second later, turns off the
 * movement blocker and the pointer object. If Darkness is present, it also fades Darkness to
 * transparent over half a second. SetVisualsLocked sets the static state directly from the first
 * or last sprite of the open effect.
 */
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using View.Controllers.Locations;

namespace View.Controllers.Locations
{
    public class Gate : Lock
    {
        public SpriteRenderer SpriteRenderer;
        /// <summary>
        /// Active while the gate is locked; it is turned off one second after opening starts.
        /// </summary>
        public GameObject MovementBlock;
        /// <summary>
        /// Optional; every use is guarded by a null check.
        /// </summary>
        public GameObject Darkness;
        public PointerInteractor PointerInteractor;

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
        
        public override void UnlockAndOpen()
        {
            base.UnlockAndOpen();
            Unlock();
            OpenFx.Play();
            // The blocker and the pointer object stay active for one second after the open effect
            // starts.
            Common.Delay.For(1, () =>
            {
                MovementBlock.SetActive(false);
                ChangePointInteractionState(false);
            });
            
            if (Darkness)
            {
                Common.Delay.For(1, () =>
                {
                    LeanTween.alpha(Darkness, 0, 0.5f);
                });
            }
        }

        /// <summary>
        /// Disabling the interactor also runs PointerExited, so the hover flags are cleared even
        /// though the pointer may still be over the gate.
        /// </summary>
        private void ChangePointInteractionState(bool active)
        {
            PointerInteractor.gameObject.SetActive(active);
            if (!active)
                PointerExited();
        }
        
        /// <summary>
        /// With locked = true this shows the first OnSprites frame, enables the blocker and the
        /// pointer object, and shows Darkness only if the gate has never been opened.
        /// </summary>
        public override void SetVisualsLocked(bool locked)
        {
            SpriteRenderer.sprite = locked ? 
                OpenFx.OnSprites.First() : OpenFx.OnSprites.Last();
            
            if (Darkness && !OpenedOnce)
                Darkness.SetActive(locked);
            
            MovementBlock.SetActive(locked);
            ChangePointInteractionState(locked);
        }

        private void UnlockAndWithdrawKey()
        {
            Inventory.TakeItem(Key);
            UnlockAndOpen();
        }

        /// <summary>
        /// Clicks on an unlocked gate do nothing, and unlike DoorToLevel there is no Hidden check.
        /// </summary>
        private void Clicked()
        {
            if (Game.HasActiveDialog || Battle.HasBegan || Player.IsDead || IsPlayerTooFar())
                return;

            if (!Locked)
                return;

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

        private void PointerEntered()
        {
            Lock.HasPointerOver = true;
            _pointerOver = true;
        }

        private void PointerExited()
        {
            Lock.HasPointerOver = false;
            _pointerOver = false;
        }
    }
}
