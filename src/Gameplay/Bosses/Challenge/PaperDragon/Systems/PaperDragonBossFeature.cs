/*
 * Runs the beam, bomb and hanging-object systems as one feature, in that order, each built by the
 * injected system factory.
 */
using Entitas;
using Infrastructure.Injection.Systems;

namespace Gameplay.Bosses.Challenge.PaperDragon.Systems
{
    public class PaperDragonBossFeature : Feature
    {
        public PaperDragonBossFeature(ISystemFactory systems)
        {
            Add(systems.Create<CastBeamSystem>());
            Add(systems.Create<DropBombsSystem>());
            Add(systems.Create<HangedObjectsSystem>());
        }
    }
}
