/*
 * Ability identifiers with explicit integer values, grouped into generic abilities and per-boss
 * blocks by thousands. Unity serializes enum fields by their integer value, so changing any number
 * here would remap every stored value. Each value must stay unique, or two names would become
 * aliases of one ability.
 */
namespace Gameplay.Bosses.AbilityScenarios
{
    public enum BossAbility
    {
        /// <summary>
        /// Zero is Unknown, so a field that is never assigned reads as Unknown.
        /// </summary>
        Unknown = 0,
        Pause = 1,

        /// <summary>
        /// Values 10 to 33 are consecutive; the next free generic number after this run is 34.
        /// </summary>
        ThrowProjectile = 10,
        StartCast = 11,
        EndCast = 12,
        Attack = 13,
        ApplyEffect = 14,
        AllyAttack = 15,
        Spawn = 16,
        CastForDuration = 17,
        ApplyEffectOnCastPoint = 18,
        ApplyEffectOnAbility = 19,
        AllyCastForDuration = 20,
        AllyThrowCustomProjectiles = 21,
        AllySpawn = 22,
        AllyApplyEffectOnAbility = 23,
        AllyStartCast = 24,
        AllyEndCast = 25,
        StartEmitEffects = 26,
        EndEmitEffects = 27,
        AllyStartEmitEffects = 28,
        AllyEndEmitEffects = 29,
        PlayAbility = 30,
        AllyPlayAbility = 31,
        ThrowObjects = 32,
        ShootingAttack = 33,

        /// <summary>
        /// The 4000 block is split: 4000, 4002 and 4003 are here, while 4001 is
        /// LeechPrinceBeamedAttacks further down, so check every block before picking a free
        /// number.
        /// </summary>
        Summon = 4000,
        ThrowCustomProjectiles = 4002,
        Teleport = 4003,

        /// <summary>
        /// DirectedAttack1 to 6 use 2011 to 2016, next to MagicianDisappear at 2021 below; members
        /// are not listed in numeric order.
        /// </summary>
        DirectedAttack1 = 2011,
        DirectedAttack2 = 2012,
        DirectedAttack3 = 2013,
        DirectedAttack4 = 2014,
        DirectedAttack5 = 2015,
        DirectedAttack6 = 2016,
        
        /// <summary>
        /// These MidgetBoss names also exist in NodeSetup, but not all with the same numbers
        /// (Devastate is 1004 here and 1006 there), so never cast one enum to the other.
        /// </summary>
        MidgetBossPikes = 1001,
        MidgetBossSummon  = 1002,
        MidgetBossEnhancedPikes = 1003,
        MidgetBossDevastate = 1004,
        
        MagicianDisappear = 2021,
        
        PaperDragonBeam = 3001,
        PaperDragonRopedObjects = 3002,
        PaperDragonDropBombs = 3003,
        
        LeechPrinceBeamedAttacks = 4001,
        
        MasterOfTheMillCrowStorm = 5001,
        MasterOfTheMillWind = 5003,
        
        ElectricTwinsActivateFields = 6001,
        
        TormentressShrapnel = 7001,
        TormentressGhostShip = 7002,
        
        WitchhunterUltimateSword = 7101,
        
        FirstHeroSolutionResolve = 8001,
    }
}
