/*
 * Saved state of a campfire: its FireState, which defaults to Normal, and whether it has been
 * seen.
 */
using static Assets.CodeBase.Gameplay.BehaviourModules.Objects.Campfire;

namespace Data
{
  public class CampfireState
  {
    public FireState FireState = FireState.Normal;
    public bool Seen = false;
    
    public CampfireState(){}
    public CampfireState(FireState fireState, bool seen)
    {
      FireState = fireState;
      Seen = seen;
    }
  }
}
