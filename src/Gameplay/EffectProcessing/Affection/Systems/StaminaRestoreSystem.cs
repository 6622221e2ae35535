/*
 * Applies stamina restoration affections each frame. The amount goes to the target's ModifyStamina
 * and is shown as gold combat text at the target's position. An fx is then created and the
 * affection is marked finished for the StaminaRestore pass.
 */
using System;
using Assets.CodeBase.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class StaminaRestoreSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly IGroup<AffectionEntity> _staminaRestorations;
    private readonly SceneTextMaker _textMaker;

    public StaminaRestoreSystem(AffectionContext affections, SceneTextMaker textMaker)
    {
      _textMaker = textMaker;
      _staminaRestorations = 
        affections.GetGroup(AffectionMatcher
          .AllOf(
            AffectionMatcher.AffectionId,
            AffectionMatcher.StaminaRestored
          ));
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _staminaRestorations.GetEntities(Buffer))
      {
        affection.Target.ModifyStamina(affection.StaminaRestored);

        // A plus sign is added for values of 0 or more, since negatives already carry a minus. 2.5
        // shows as "+2.5", -1 as "-1.0" and 0 as "+0.0", using the current culture's decimal
        // separator.
        _textMaker.CombatMessage(
          affection.Target.Appearance.transform.position,
          string.Format("{0}{1:0.0}", (affection.StaminaRestored >= 0) ? "+" : "", affection.StaminaRestored),
          Colors.GoldColor,
          true);

        affection.CreateFx();

        affection.AsFinished(ProcessingPasses.StaminaRestore);
      }
    }
  }
}
