/*
 * Computes, once per attack setup whose Delay is gone, where its start object spawns and where it
 * then moves. The group excludes setups that already have either position, so each setup is
 * handled once. InitializeDirectedAttackSystem runs next and requires both positions.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.DirectedAttacks.Systems
{
  public class DefineStartingPositionDirectedAttackSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _setups;
        
    public DefineStartingPositionDirectedAttackSystem(GameContext game) : base(4)
    {
      _setups = game.GetGroup(GameMatcher
        .AllOf(
          GameMatcher.DirectedAttackSetup,
          GameMatcher.WorldPosition,
          GameMatcher.Producer)
        .NoneOf(
          GameMatcher.Delay,
          GameMatcher.InstantiatingPosition,
          GameMatcher.StartingPosition));
    }

    public override void Execute()
    {
      foreach (GameEntity setup in _setups.GetEntities(Buffer))
      {
        Behaviors.AttackStartSetup start = setup.DirectedAttackSetup.Start;
        Behaviors.ImpactMarkerSetup impact = setup.DirectedAttackSetup.ImpactMarker;
        
        // The spawn point prefers the shuffle result: a setup given LastShuffledPosition by
        // SetupShuffleSystem spawns at that slot, and otherwise at the start setup's transform.
        // The look-at point is zero unless LookAtImpact is set.
        DirectedAttackPointerPosition instantiatingPosition = new DirectedAttackPointerPosition
        {
          Position = 
            setup.hasLastShuffledPosition
              ? setup.LastShuffledPosition.Position 
              : start.transform.position,
          
          LookAtPoint = start.LookAtImpact 
            ? setup.hasLastShuffledPosition
              ? setup.LastShuffledPosition.LookAtPoint
              : impact.transform.position 
            : UnityEngine.Vector3.zero
        };
        
        // A configured StartPosition becomes the destination and then aims at the impact marker.
        // Without one, the destination equals the spawn point, e.g. a shuffled attack spawned at
        // its final slot stays there.
        DirectedAttackPointerPosition startingPosition = new DirectedAttackPointerPosition
        {
          Position = start.StartPosition != null
              ? start.StartPosition.position
              : instantiatingPosition.Position,
          
          LookAtPoint = start.LookAtImpact 
            ? start.StartPosition != null 
                ? impact.transform.position 
                : instantiatingPosition.LookAtPoint 
            : UnityEngine.Vector3.zero
        };

        setup
          .AddInstantiatingPosition(instantiatingPosition)
          .AddStartingPosition(startingPosition);
      }
    }
  }
}
