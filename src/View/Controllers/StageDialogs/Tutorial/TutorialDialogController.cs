/*
 * Lets tutorial code play other scenarios through this dialog for a while. Once playback ends, it
 * puts the scenario the dialog started with back in place.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Gameplay.BehaviourModules.Tutorial;


namespace View.Controllers.StageDialogs.Tutorial
{
  public class TutorialDialogController : StageDialogController
  {
    private DialogScenarioId _startScenario = DialogScenarioId.None;

    private TutorialEntity _dialogEntity;

    protected override void OnAwake()
    {
      base.OnAwake();

      _dialogEntity = CreateTutorialEntity.Empty().AddDialog(this);
    }

    public void PlayScenario(DialogScenarioId scenarioId)
    {
      // Only the first override saves the original scenario, so chained PlayScenario calls still
      // restore the first one.
      if (_startScenario == DialogScenarioId.None)
        _startScenario = ScenarioId;

      ScenarioId = scenarioId;
      Play();
    }

    public override void Update()
    {
      base.Update();

      // The restore waits until playback has stopped, and happens only once per override.
      if (IsPlaying() || _startScenario == DialogScenarioId.None)
        return;

      ScenarioId = _startScenario;
      _startScenario = DialogScenarioId.None;
    }

    public void PlayOnActor(DialogLine dialogLine)
    {
      // Plays a single line straight on the named actor with an empty completion callback, outside
      // the normal line sequence.
      _currentActors[dialogLine.ActorName].PlayLine(dialogLine, this, () => { });
    }

    public override void CleanUp()
    {
      base.CleanUp();

      _dialogEntity.Destroy();
      _dialogEntity = null;
    }
  }
}
