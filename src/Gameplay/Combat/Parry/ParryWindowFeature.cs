/*
 * Registers the parry window systems in execution order. The attributes entity is created at
 * initialization, and windows are sized and started before they can end. Spam colouring,
 * enhancement, restoring defaults and shield effects run after that.
 */
using Gameplay.Combat.Parry.Systems;
using Infrastructure.Injection.Systems;

namespace Gameplay.Combat.Parry
{
    public sealed class ParryWindowFeature : Feature
    {
        public ParryWindowFeature(ISystemFactory systems)
        {
            Add(systems.Create<CreateParryAttributesSystem>());
            Add(systems.Create<SetParryWindowSystem>());
            Add(systems.Create<StartParryWindowSystem>());
            Add(systems.Create<EndParryWindowSystem>());
            Add(systems.Create<DisplaySpamPenaltySystem>());
            Add(systems.Create<EnhanceParryAfterSuccessfulOneSystem>());
            Add(systems.Create<RestoreDefaultParryAttributesSystem>());
            Add(systems.Create<PlayShieldEffectsOnParrySystem>());
        }
    }
}
