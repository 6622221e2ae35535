/*
 * Registers the status-state systems in execution order: seven setters that write each target's
 * State, then the hero and enemy stun systems.
 */
using Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange
{
  public sealed class StateChangeFeature : Feature
  {
    public StateChangeFeature(ISystemFactory systems)
    {
      Add(systems.Create<SetStunStateSystem>());
      Add(systems.Create<SetAnimationStopStateSystem>());
      Add(systems.Create<AddSilenceStateSystem>());
      Add(systems.Create<AddInvulnerableStateSystem>());
      Add(systems.Create<AddEffectImmunityStateSystem>());
      Add(systems.Create<AddImmortalityStateSystem>());
      Add(systems.Create<AddParryHintStateSystem>());
      
      // A Feature runs its systems in the order they are added, so these two always follow the
      // setters in every pass.
      Add(systems.Create<StunHeroSystem>());
      Add(systems.Create<StunEnemySystem>());
    }
  }
}
