/*
 * Makes the participant's monster immortal once the base start logic has run.
 */
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.Repositories.Extensions;

namespace CodeBase.View.Controllers.Locations.OldMill
{
  public class RitualParticipantBehaviour : EnemyDependant
  {
    protected override void OnStart() {
      base.OnStart();
      Monster.Immortalize();
    }
  }
}
