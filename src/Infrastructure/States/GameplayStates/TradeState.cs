/*
 * Handles trading with a trader. Enter plays the open sound, opens the inventory and routes
 * inventory clicks through a sell processor bound to the trade window. It also enables enemy UI,
 * common drop and combat, shows the window and locks hero movement. Exit undoes each of these and
 * plays the close sound. The state is left for PlayingState by Escape or the window's close
 * button; Escape closes an open trade dialog first.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Items.DropArea;
using Assets.Plugins.States;
using Sound;
using UnityEngine;
using View.Controllers.Items;
using View.Controllers.Items.Trade;
using ISoundService = Assets.CodeBase.Sound.ISoundService;

namespace Infrastructure.States.GameplayStates
{
    public class TradeState : IGameplayState, IPayloadedState<ITrader>, IUpdatable
    {
        /// <summary>
        /// One processor instance is reused across visits; its TradeWindow is set on Enter and
        /// cleared on Exit.
        /// </summary>
        private readonly SellItemClickProcessor _sellItemClickProcessor = new SellItemClickProcessor();
        private readonly Inventory _inventory;
        private readonly GameplayStateMachine _stateMachine;
        private readonly DropArea _dropArea;
        private readonly Battle _battle;
        private readonly HeroController _hero;
        private readonly TradeWindow _tradeWindow;
        private readonly ISoundService _sounds;

        public TradeState(Inventory inventory, GameplayStateMachine stateMachine,
            DropArea dropArea, Battle battle, HeroController hero,
            TradeWindow tradeWindow, ISoundService sounds)
        {
            _battle = battle;
            _dropArea = dropArea;
            _stateMachine = stateMachine;
            _inventory = inventory;
            _hero = hero;
            _tradeWindow = tradeWindow;
            _sounds = sounds;
        }

        public void Enter(ITrader trader)
        {
            _sounds.SoundUI.Play(GeneralSoundClip.OpenTrade);
            
            _inventory.OpenInventory();
            _sellItemClickProcessor.TradeWindow = _tradeWindow;
            _inventory.Generic.AddClickProcessor(_sellItemClickProcessor);
            EnemyUI.Visible = true;
            _dropArea.AllowCommonDrop = true;
            _battle.CombatAllowed = true;

            // Subscribed on each Enter and removed on Exit, so repeated visits keep a single
            // handler.
            _tradeWindow.OnCloseClick += CloseByButton;
            _tradeWindow.Show();
            _hero.MovementLockedByTrade = true;
        }

        public void Exit()
        {
            _sounds.SoundUI.Play(GeneralSoundClip.CloseTrade);
            
            _inventory.CloseInventory();
            EnemyUI.Visible = false;
            _dropArea.AllowCommonDrop = false;
            _battle.CombatAllowed = false;
            _sellItemClickProcessor.TradeWindow = null;
            // The processor's window is cleared before it is detached from the inventory.
            _inventory.Generic.RemoveClickProcessor(_sellItemClickProcessor);

            _tradeWindow.OnCloseClick -= CloseByButton;
            _tradeWindow.Close();
            _hero.MovementLockedByTrade = false;
        }

        public void Update()
        {
            if (!Input.GetKeyUp(KeyCode.Escape))
                return;

            // An open trade dialog catches Escape first; only a press with the dialog closed
            // leaves trading.
            if (_tradeWindow.TradeDialog.Background.activeSelf)
            {
                _tradeWindow.TradeDialog.Close();
                return;
            }

            CancelPressed();
        }

        private void CancelPressed() =>
            ReturnToPlaying();

        private void ReturnToPlaying() =>
            _stateMachine.Enter<PlayingState>();

        private void CloseByButton()
        {
            // Removing the handler here and again in Exit does no harm, since removing a delegate
            // that is not subscribed does nothing.
            _tradeWindow.OnCloseClick -= CloseByButton;
            ReturnToPlaying();
        }
    }
}
