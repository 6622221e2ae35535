/*
 * Drives the game-level state machine from Zenject's tick loop: each Tick runs the base Update,
 * while FixedTick does nothing.
 */
using Assets.CodeBase.Infrastructure.GameStates;
using Infrastructure.States.GameStates;
using UnityEngine;
using Zenject;

namespace Infrastructure.States
{
  public class GameStateMachine : Assets.Plugins.States.StateMachine<IGameState>, ITickable,
    IFixedTickable
  {
    public GameStateMachine(GameStateFactory factory) : base(factory) { }

    public void Tick()
    {
      Update();
    }

    public void FixedTick()
    {
    }
  }
}
