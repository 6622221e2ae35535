/*
 * A lockable container that opens on click. The click is ignored during a dialog, during a battle
 * or after the player's death. If the player is too far, it is rejected with a sound and a
 * message. Otherwise the container opens freely, opens by using up the key, or shows the lock
 * message. Opening plays the open effect and opens the attached ConstrainedInventory.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.Locations;
using Sound;
using View.Controllers.Items.Trade;
using View.Controllers.Locations;

namespace CodeBase.View.Controllers.ConstrainedContainer
{
    public class ConstrainedContainer : Lock
    {
        public PointerInteractor Interactor;
        public ConstrainedInventory ConstrainedInventory;

        protected override void OnStart()
        {
            base.OnStart();
            
            Interactor.Clicked += Clicked;
        }

        private void Clicked()
        {
            if (Game.HasActiveDialog || Game.Battle.HasBegan || Player.IsDead)
            {
                return;
            }
            
            if (IsPlayerTooFar())
            {
                Sounds.SoundUI.Play(GeneralSoundClip.TooFar);
                SceneTextMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(), UnityEngine.Color.red, transform.position);
                return;
            }
            
            if(OpensWithoutKey) {                
                UnlockAndOpen();
                return;
            }
            
            if(PlayerHasKey()) {
                // The key is taken from the inventory before the container opens.
                UnlockAndWithdrawKey();
            }
            else {
                SceneTextMaker.ObjectMessage(LockMessage(), UnityEngine.Color.red, transform.position);
            }
        }

        private void UnlockAndWithdrawKey() {
            Inventory.TakeItem(Key);
            UnlockAndOpen();
        }
        
        public override void UnlockAndOpen() {
            // Runs the base unlock first, then the effect and the inventory.
            base.UnlockAndOpen();
            PlayOpen();
            ConstrainedInventory.Open();
        }

        public void PlayOpen() {
            OpenFx?.Play();
        }

        public override void SetVisualsLocked(bool locked)
        {
            // Locked shows the effect's first frame and unlocked shows its last, so the visuals
            // match the state without playing the animation.
            if (locked)
            {
                OpenFx?.SetFirstFrame();
            }
            else
            {
                OpenFx?.SetLastFrame();
            }
        }
    }
}
