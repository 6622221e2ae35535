/*
 * Each execute, walks entities that have both a buildup display and Affectable, and pushes every
 * active buildup effect onto that display. Each effect is added or updated by its EffectId, with
 * its prototype, element, maximum and current buildup.
 */
using Common.Extensions;
using Entitas;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

public class UpdateHeroBuildupDisplaySystem : IExecuteSystem
{
  private readonly IGroup<GameEntity> _buildupDisplays;
  
  public UpdateHeroBuildupDisplaySystem(GameContext game)
  {
    _buildupDisplays = game.GetGroup(GameMatcher
      .AllOf(GameMatcher.BuildupDisplay, GameMatcher.Affectable));
  }

  public void Execute()
  {
    foreach (GameEntity buildupDisplay in _buildupDisplays)
    {
      // Skips entities whose display object has been destroyed.
      if (buildupDisplay.BuildupDisplay.IsDestroyedOrNull())
        continue;

      foreach (EffectEntity buildup in buildupDisplay.Affectable.ActiveBuildupStatuses())
        buildupDisplay.BuildupDisplay.AddOrUpdateBuildup(buildup.EffectId, buildup.Prototype, buildup.Element, buildup.BuildupMax, buildup.Buildup);
    }
  }
}
