/*
 * Base for reactive tutorial systems that track a count. Each subclass supplies the matcher for
 * its counter entities, and PublishCountToDialog plays one dialog line on every current dialog
 * entity.
 */
using System.Collections.Generic;
using CodeBase.Settings;
using Entitas;
using Gameplay.Dialogs.StageDialogs;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
  public abstract class TutorialCountSystem : ReactiveSystem<TutorialEntity>
  {
    protected readonly LanguageSettings Language;
    protected readonly IGroup<TutorialEntity> Dialogs;
    protected readonly IGroup<TutorialEntity> Counters;
    
    protected readonly List<TutorialEntity> Buffer = new(1);

    protected TutorialCountSystem(IContext<TutorialEntity> tutorial, ISettings settings) : base(tutorial)
    {
      Language = settings.Language;
      Dialogs = tutorial.GetGroup(TutorialMatcher.Dialog);
      // Groups are fetched once here, and Entitas keeps them current as entities gain or lose
      // matching components.
      Counters = tutorial.GetGroup(MatherForCounts());
    }
    
    protected abstract IMatcher<TutorialEntity> MatherForCounts();
    
    protected void PublishCountToDialog(DialogLine dialogLine)
    {
      // When no dialog entity exists, the line is dropped without error.
      foreach (TutorialEntity dialogEntity in Dialogs) 
        dialogEntity.dialog.Value.PlayOnActor(dialogLine);
    }
  }
}
