/*
 * Node setup ids in blocks of ten per boss, from 1000 and 1010, with Unknown as the zero default.
 */
namespace Gameplay.Bosses.AbilityScenarios
{
    public enum NodeSetup
    {
        Unknown = 0,
        
        MidgetBossSimpleProjectile = 1000,
        MidgetBossSimplePikes = 1001,
        MidgetBossSummon = 1002,
        MidgetBossFailedLastHitPunisher1 = 1003,
        MidgetBossFailedLastHitPunisher2 = 1004,
        /// <summary>
        /// EnhancedPikes is 1005 here but 1003 in BossAbility, so the two enums do not line up by
        /// value.
        /// </summary>
        MidgetBossEnhancedPikes = 1005,
        MidgetBossDevastate = 1006,
        MidgetBossSacrificeAttack = 1007,

        MagicianBossSimpleProjectile = 1010,
        MagicianBossDaggers = 1011,
        MagicianBossDisappear = 1012,
    }
}
