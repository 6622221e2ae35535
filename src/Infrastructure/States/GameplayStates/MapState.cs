/*
 * Shows the map view while this state is entered and hides it on Exit; Escape release returns to
 * PlayingState.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using View.Controllers.Map;
using Assets.Plugins.States;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
  public class MapState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly MapView _mapView;
    private readonly GameplayStateMachine _stateMachine;

    public MapState(MapView mapView, GameplayStateMachine stateMachine)
    {
      _mapView = mapView;
      _stateMachine = stateMachine;
    }
    
    public void Enter()
    {
      // Map visibility is set only here and in Exit; this state has no other map handling.
      _mapView.Visible = true;
    }

    public void Exit()
    {
      _mapView.Visible = false;
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape)) 
        _stateMachine.Enter<PlayingState>();
    }
  }
}
