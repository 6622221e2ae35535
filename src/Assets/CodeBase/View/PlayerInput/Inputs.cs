/*
 * Turns InputService button state into hero commands with UniRx. Per-frame observables poll the
 * buttons, and each subscription checks game state, such as attack or shield availability or an
 * open dialog, before sending a command id through InputCommands to the hero captured at
 * construction. The constructor makes every subscription once and adds each to
 * Game.CompositeDisposable. Enable and Disable leave these subscriptions in place and work through
 * InputCommands instead. A release of the attack button drives fast attack, charge release and
 * targeting in separate subscriptions.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View.PlayerInput.Commands;
using Entitas;
using UniRx;

namespace Assets.CodeBase.View.PlayerInput
{
    using CodeBase.Common;
    using CodeBase.Common.Extensions;
    using CodeBase.View.UI;
    using global::CodeBase.View.Controllers.Hero;

    public class Inputs
    {
        private readonly InputCommands _inputCommands;

        private readonly HeroController _hero;
        private readonly global::Infrastructure.InputService.InputService _inputService;
        private IObservable<long> _attackBtnUpStream;
        private IObservable<long> _attackBtnDownStream;
        private IObservable<long> _attackBtnHoldStream;
        private IObservable<long> _shieldUpStream;

        public Inputs(global::Infrastructure.InputService.InputService inputService)
        {
            _inputCommands = new InputCommands();
            // The hero is captured once, so Game.Hero must already be set when Inputs is
            // constructed.
            _hero = Game.Hero;
            _inputService = inputService;
            // The streams must exist before SubscribeInputActions reads these fields.
            InitMouseStreams();
            SubscribeInputActions();
        }

        public void Enable() => _inputCommands.SetDefaultControls();

        public void Disable()
        {
            // Defence mode and a raised shield are shut down through the normal commands before
            // controls are disabled, so the hero is not left in them once input stops.
            if (_hero.DefenceMode)
            {
                _inputCommands.Execute(HeroCommandId.StopDefenceMode, _hero);
            }

            if (_hero.HeroDefense.Defending)
            {
                _inputCommands.Execute(HeroCommandId.HideShield, _hero);
            }

            _inputCommands.DisableControl();
            Game.Hero.StopAttacking();
        }

        public void DisableMovement() => _inputCommands.DisableMovement();

        private void InitMouseStreams()
        {
            // Each stream emits the frame count on every Update where its predicate holds. The
            // hold stream therefore fires on every frame the button is down.
            _attackBtnUpStream = Observable
                .EveryUpdate()
                .Where(_ => _inputService.GetAttackButtonUp);

            _attackBtnDownStream = Observable
                .EveryUpdate()
                .Where(_ => _inputService.GetAttackButtonDown);

            _attackBtnHoldStream = Observable
                .EveryUpdate()
                .Where(_ => _inputService.GetAttackButton);

            // Emits on frames where the shield button is reported pressed down.
            _shieldUpStream = Observable
                .EveryUpdate()
                .Where(_ => _inputService.GetShieldButtonDown);
        }

        private void SubscribeInputActions()
        {
            SubscribeCursorChangeOnAttack();
            SubscribeAttack();
            SubscribeCharge();
            SubscribeUseTargeting();
            SubscribeMovement();
            SubscribeShield();
            SubscribeDodge();
            SubscribeParrySpamStream();
        }

        private void SubscribeCursorChangeOnAttack()
        {
            _attackBtnDownStream
                .Where(_ => _hero.AttackAvailable())
                .Subscribe(_ => { Cursor.ShowAttack(); })
                .AddTo(Game.CompositeDisposable);
        }

        private void SubscribeParrySpamStream()
        {
            // Groups shield presses into 0.5 s windows, and a window with two or more presses
            // counts as spamming. Three presses in one window produce a single list of 3.
            IObservable<IList<long>> consecutive = _shieldUpStream
                .Buffer(TimeSpan.FromSeconds(0.5))
                .Where(list => list.Count >= 2);

            consecutive.Subscribe(_ =>
                {
                    // Each spam window adds 2, so two back-to-back spam windows take the factor
                    // from 1 to 5.
                    ParryAttributes().ReplaceParrySpamFactor(ParryAttributes().ParrySpamFactor + 2f);
                })
                .AddTo(Game.CompositeDisposable);

            // The chain is cold, so this subscription runs its own buffer over the same presses.
            // Throttle emits only after 0.6 s with no further spam window, and that resets the
            // factor to 1.
            consecutive.Throttle(TimeSpan.FromSeconds(0.6f))
                .Subscribe(_ =>
                {
                    ParryAttributes().ReplaceParrySpamFactor(1f);
                })
                .AddTo(Game.CompositeDisposable);
        }

        private void SubscribeAttack()
        {
            // Fast attack fires on release, not on press.
            _attackBtnUpStream.Where(_ => _hero.AttackAvailable())
                .Subscribe(_ => ExecuteCommand(HeroCommandId.FastAttack))
                .AddTo(Game.CompositeDisposable);

            // The hold stream emits every held frame, so the throttle restarts each frame and
            // fires 0.15 s after the last one. Holding until t=1.0 sends StopFastAttack around
            // t=1.15.
            _attackBtnHoldStream.Throttle(TimeSpan.FromSeconds(0.15))
                .Subscribe(_ => ExecuteCommand(HeroCommandId.StopFastAttack))
                .AddTo(Game.CompositeDisposable);
        }

        private void SubscribeCharge()
        {
            // Each held frame is delayed 0.2 s before it becomes ChargeAttack. TakeUntil ends the
            // chain on release and drops any frames still inside the delay, so a 0.1 s tap sends
            // no ChargeAttack. RepeatUntilDestroy resubscribes for the next press until the hero
            // object is destroyed.
            _attackBtnHoldStream
                .Where(_ => _hero.AttackAvailable())
                .Delay(TimeSpan.FromSeconds(0.2))
                .TakeUntil(_attackBtnUpStream)
                .RepeatUntilDestroy(Game.Hero)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.ChargeAttack))
                .AddTo(Game.CompositeDisposable);

            // Sent on every release, whether or not any charge was started.
            _attackBtnUpStream
                .Subscribe(_ => ExecuteCommand(HeroCommandId.ReleaseChargeAttack))
                .AddTo(Game.CompositeDisposable);
        }

        private void SubscribeMovement()
        {
            // Movement is polled on FixedUpdate, and holding both directions sends both commands
            // in the same step.
            IObservable<long> fixedUpdateStream = Observable
                .EveryFixedUpdate();
            
            fixedUpdateStream
                .Where(_ => _inputService.MoveRight)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.MoveForward))
                .AddTo(Game.CompositeDisposable);

            fixedUpdateStream
                .Where(_ => _inputService.MoveLeft)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.MoveBack))
                .AddTo(Game.CompositeDisposable);
        }

        private void SubscribeUseTargeting() => 
            _attackBtnUpStream
                .Where(_ => Game.Battle.HitsAvailable())
                .Subscribe(_ => ExecuteCommand(HeroCommandId.UseTargeting))
                .AddTo(Game.CompositeDisposable);

        private void SubscribeShield()
        {
            // Raising the shield depends on ShieldAvailable, while lowering below has no such
            // check, so a release always sends HideShield.
            Observable.EveryUpdate()
                .Where(_ => Game.Battle.ShieldAvailable())
                .Where(_ => _inputService.GetShieldButtonDown)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.BringShield))
                .AddTo(Game.CompositeDisposable);

            Observable.EveryUpdate()
                .Where(_ => _inputService.GetShieldButtonUp)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.HideShield))
                .AddTo(Game.CompositeDisposable);
        }

        /// <summary>
        /// Dodge presses are ignored while a dialog is active.
        /// </summary>
        private void SubscribeDodge() =>
            Observable
                .EveryUpdate()
                .Where(_ => !Game.HasActiveDialog)
                .Where(_ => _inputService.GetDodgeButtonDown)
                .Subscribe(_ => ExecuteCommand(HeroCommandId.Dodge))
                .AddTo(Game.CompositeDisposable);

        private void ExecuteCommand(HeroCommandId commandId) => _inputCommands.Execute(commandId, _hero);

        /// <summary>
        /// Fetches the parry attributes entity from the game context anew on each call.
        /// </summary>
        internal static GameEntity ParryAttributes() => StaticCleaners.GameContext().parryAttributesEntity;
    }
}
