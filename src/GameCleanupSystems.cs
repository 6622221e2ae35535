/*
 * Groups end-of-step game cleanup into one Entitas feature, which runs its added systems in order.
 */
using Entitas;

public class GameCleanupSystems : Feature
{
    public GameCleanupSystems(Contexts contexts)
        {
            // The only system added here gets the same contexts as the feature.
            Add(new DestroyDodgeSpellUsedGameSystem(contexts));
        }
}
