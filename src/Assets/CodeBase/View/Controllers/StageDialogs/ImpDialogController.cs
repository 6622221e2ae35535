/*
 * An imp dialog actor that only shows speech. It does nothing on awake, on start, or on entering
 * and exiting a dialog, and it opts out of saving.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Common;
using UnityEngine;
using View.SceneText;

namespace Assets.CodeBase.View.Controllers.StageDialogs
{
    public class ImpDialogController : DialogActorController
    {
        public Transform ImpTransform;
        
        protected override bool DontSave => true;
        protected override void OnAwake() { }

        protected override void OnStart() { }

        public override void EnterDialog() { }

        public override void ExitDialog() { }

        public override void ShowSpeech(Speech speech, DialogScenarioId scenarioId, string actorName)
        {
            // The text appears above the imp, raised by SpeechTextDeltaY. It follows ImpTransform
            // only while the imp is active in the hierarchy; otherwise null is passed.
            // OnLineFinished fires when the text is done.
            SceneTextMaker
                .Speech(ImpTransform.position.AddY(SpeechTextDeltaY), speech.GetText(scenarioId, actorName),
                    speech.ShowDuration, new Color32(245, 80, 243, 255), true,
                    ImpTransform.gameObject.activeInHierarchy ? ImpTransform : null,
                    speech.BuildFullTerm(scenarioId, actorName))
                .Done(_ => OnLineFinished());
            // The audio starts together with the text, not after it.
            PlaySpeechAudio(speech.Sound);
        }
    }
}
