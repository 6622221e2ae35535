/*
 * Dialog actor that shows tutorial speech as text and fades a TutorialTip in or out when its stage
 * visibility changes.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Gameplay.BehaviourModules.Tutorial.Behaviours;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace View.Controllers.StageDialogs.Tutorial
{
  [RequireComponent(
    typeof(TextMeshProUGUI),
    typeof(TutorialTip)
  )]
  public class TutorialTextActor : DialogActorController
  {
    public TextMeshProUGUI _text;
    public float FadeTime = 0.75f;
    private TutorialTip _tutorialTip;

    protected override void OnEnabled()
    {
      base.OnEnabled();
      _tutorialTip = GetComponent<TutorialTip>();
    }

    public override void ShowSpeech(Speech speech, DialogScenarioId scenarioId, string actorName)
    {
      _text.text = speech.GetText(scenarioId, actorName);
      // The text is set at once, so the line is reported finished straight away.
      OnLineFinished();
    }

    public override void SetVisibilityOnStage(bool visible, bool lerpOpacity)
    {
      if (visible)
      {
        FadeIn();
        // When showing, completion is reported on the next frame without waiting for the fade.
        // When hiding, completion is reported only once the Hide callback runs after FadeTime.
        ReportFinishedOnNextFrame();
      }
      else
        FadeOut();
    }

    private void FadeOut()
    {
      // Passing ReportFinishedOnNextFrame as the Hide callback delays completion until the
      // fade-out finishes.
      _tutorialTip.Hide(FadeTime, ReportFinishedOnNextFrame);
    }

    private void FadeIn()
    {
      _tutorialTip.Show(FadeTime);
    }

    public override void Update()
    {
      base.Update();
      // Checked every frame, so the text deactivates its GameObject as soon as the player is dead.
      if (Player.IsDead)
        gameObject.SetActive(false);
    }
  }
}
