/*
 * Shows each ignored amount as magenta text such as "-(3.0)" at the affection's world position, or
 * at the producer's appearance when there is none; this system does not call AsFinished.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using UnityEngine;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class IgnoreSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly SceneTextMaker _textMaker;
    private readonly IGroup<AffectionEntity> _ignored;

    public IgnoreSystem(AffectionContext affections, SceneTextMaker textMaker)
    {
      _textMaker = textMaker;
      _ignored = affections.GetGroup(AffectionMatcher.AllOf(
        AffectionMatcher.Ignored));
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _ignored.GetEntities(Buffer))
      {
        Vector3 position = affection.hasWorldPosition
          ? affection.WorldPosition
          : affection.Producer.Appearance.transform.position;

        _textMaker.CombatMessage(position, $"-({affection.Ignored:0.0})", Color.magenta);
      }
    }
  }

}
