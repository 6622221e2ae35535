/*
 * Adds each buffered rage affection's amount to the Rage of the game entity whose Affectable is
 * the target. It then shows red text for gains and green for losses 2.5 units above the target,
 * marks the affection finished and spawns its fx.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using UnityEngine;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class RageChangeSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly SceneTextMaker _textMaker;
    private readonly IGroup<AffectionEntity> _rageAffections;
    private readonly IGroup<GameEntity> _affectables;

    public RageChangeSystem(GameContext game, AffectionContext affections, SceneTextMaker textMaker)
    {
      _textMaker = textMaker;
      _rageAffections = affections.GetGroup(AffectionMatcher.AllOf(
        AffectionMatcher.AffectionId,
        AffectionMatcher.Target,
        AffectionMatcher.Rage));
      
      _affectables = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Affectable,
        GameMatcher.Rage));
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _rageAffections.GetEntities(Buffer))
      {
        // Targets are found by scanning every entity with Affectable and Rage, so an affection
        // whose target has no such entity is left untouched and unfinished.
        foreach (GameEntity affectable in _affectables)
        {
          if (affection.Target == affectable.Affectable)
          {
            affectable.ReplaceRage(affectable.Rage + affection.Rage);

            _textMaker.CombatMessage(
              affection.Target.Appearance.transform.position.AddY(2.5f),
              string.Format(ScenarioExtensions.LocalizeOrWarnAndUseTerm("SceneMessag/Rage"), affection.Rage >= 0f ? "+" : "-", affection.Rage),
              affection.Rage >= 0f ? Color.red : Color.green);
            
            affection.AsFinished(AffectionExecution.Order.RestoreStamina);
            affection.CreateFx();
          }
        }
      }
    }
  }
}
