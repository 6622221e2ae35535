using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince
{
    /// <summary>
    /// Leech Prince systems. Its beamed attack systems (SetupBeamedAttackSystem, BeamedAttackSystem)
    /// are added by BossCommonFeature, so they are not added here a second time.
    /// </summary>
    public class LeechPrinceFeature : Feature
    {
        public LeechPrinceFeature(ISystemFactory systems)
        {
        }
    }
}
