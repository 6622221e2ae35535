using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.Systems
{
    /// <summary>
    /// Master of the Mill systems; the arena lightning checks once per second by default.
    /// </summary>
    public class MasterOfTheMillFeature : Feature
    {
        public MasterOfTheMillFeature(ISystemFactory systems) =>
            Add(systems.Create<ArenaLightningsSystem>());
    }
}
