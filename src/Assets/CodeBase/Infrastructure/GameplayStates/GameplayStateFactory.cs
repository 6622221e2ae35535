/*
 * Builds the state register that the StateFactory base class receives from BuildStatesRegister.
 * The register has thirteen gameplay states, each keyed by its type and holding a delegate that
 * resolves that type from the Zenject container passed in.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.States;
using Infrastructure.States;
using Infrastructure.States.GameplayStates;
using Zenject;

namespace Assets.CodeBase.Infrastructure.GameplayStates
{
    public class GameplayStateFactory : StateFactory
    {
        public GameplayStateFactory(DiContainer container) : base(container)
        {
        }

        /// <summary>
        /// Each value is a method group bound to container.Resolve&lt;T&gt;, so building the
        /// dictionary resolves nothing. A state is resolved only when its delegate is invoked. A
        /// state type with no entry here has no delegate in the register.
        /// </summary>
        protected override Dictionary<Type, Func<IExitable>> BuildStatesRegister(DiContainer container)
        {
            return new Dictionary<Type, Func<IExitable>>()
            {
                { typeof(PlayingState), container.Resolve<PlayingState> },
                { typeof(PauseMenuState), container.Resolve<PauseMenuState> },
                { typeof(SettingsMenuState), container.Resolve<SettingsMenuState> },
                { typeof(InventoryState), container.Resolve<InventoryState> },
                { typeof(GearState), container.Resolve<GearState> },
                { typeof(DeadState), container.Resolve<DeadState> },
                { typeof(DialogState), container.Resolve<DialogState> },
                { typeof(MapState), container.Resolve<MapState> },
                { typeof(TradeState), container.Resolve<TradeState> },
                { typeof(FillingGoldState), container.Resolve<FillingGoldState> },
                { typeof(LootingState), container.Resolve<LootingState> },
                { typeof(SavePointState), container.Resolve<SavePointState> },
                { typeof(ConstrainedContainerState), container.Resolve<ConstrainedContainerState> }
            };
        }
    }
}
