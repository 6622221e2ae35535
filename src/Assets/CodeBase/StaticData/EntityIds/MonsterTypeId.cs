/*
 * Enumerates monster kinds by an explicit integer id, covering ordinary enemies, bosses, training
 * dummies and builder placeholders. Every member has a hand-picked value, so the number identifies
 * a monster, not the position of the line: reordering lines changes nothing, but editing a value
 * does. The values are sparse and not sorted by line. Gaps are left between members, and a few ids
 * sit far outside their neighbours' range.
 */
namespace Assets.CodeBase.StaticData.EntityIds
{
    public enum MonsterTypeId
    {
        /// <summary>
        /// default(MonsterTypeId) is 0, and no member has that value. An unassigned field therefore
        /// holds an unnamed 0 that does not compare equal to Unknown, so Unknown has to be assigned
        /// explicitly.
        /// </summary>
        Unknown = -1,
        HairyMidget = 200008,
        BaldMidget = 200009,
		BerserkSmall = 200013,
        BerserkBig = 200014,
        Hunchman = 200015,
        Slumberwrath = 200016,
		HairyMidgetThrowingTrainee = 200017,
        BaldMidgetThrowingTrainee = 200018,
       
        MidgetBoss = 202002,
        ThrowingInstructorMidget= 202003,
        BaldMidgetRuningAway= 202004,
        HairyMidgetJanitor = 202005,
        HiddenBaldMidget = 202006,
        DrMidgetBaldSaw = 202007,
		DrMidgetHairySaw = 202008,
        DrMidgetUnarmed = 202009,
        HairyMidgetMutantSacrifice= 202010,
        BaldMidgetMutantSacrifice = 202011,
        MidgetBossPhase2 = 202012,
        HairyMidgetEyePatch = 202013,
        BaldMidgetArmored = 202014,
        HairyMidgetMutant = 202015,
        BaldMidgetMutant = 202016,
        DirtyMidget = 202017,
        
        DummySmall1 = 202018,
        DummySmall2 = 202019,
        DummySmall3 = 202020,
        DummyBig = 202021,

        Snake = 202022,
		HornBear = 202023,
        ZombieClown = 202024,
        SnakeCaves = 202025,
		Magician = 202026,
        PaperDragon = 202027,
		ElementSpider = 202028,
        ZombieClownChallenge = 202029,
        HostileTentacle = 202030,
        Slime = 202031,
        ElectricTwinsBoss = 202032,
        PositiveTwin = 202033,
		NegativeTwin = 202034,
        ElectricSnake = 202035,
        
        BaldMidgetArmoredChallenge = 202036,
        BaldMidgetMutantChallenge = 202037,
        HairyMidgetMutantChallenge=202038,

		BerserkBigChallenge = 202039,
		BerserkSmallChallenge = 202040,
		HairyMidgetEyePatchChallenge = 202041,
		ElusiveLuckChallenge = 202042,

		DevouredGuard = 203000,
        LeechPrince = 203001,
        Untransformed = 203002,
        UntransformedWeak = 203003,
        
        UntransformedNpc = 203004,
        DevouredGuardBossAdd = 203005,
        UntransformedMasked = 203006,
        DevouredGuardWater = 203007,
        /// <summary>
        /// This seven-digit value, like the others placed next to a six-digit counterpart, collides
        /// with no other member, so each still names a distinct monster.
        /// </summary>
        DevouredGuardWaterBG = 2030071,
		HornBearWild = 203008,

        ElectricSnakeMill = 203013,
        BrotherhoodCounsellorMill = 203014,
        BaldMidgetMutantMill = 203015,
        HairyMidgetMutantMill = 203016,
        DrMidgetBaldMill = 203017, 
        DrMidgetHairyMill = 203018,
        ElusiveLuckMill = 203019,
        SlimeMill = 203020,
        DevouredGuardExplosive = 203021,
        DevouredGuardWaterExplosive = 203022,
        DevouredGuardWaterExplosiveBG = 2030221,

        /// <summary>
        /// These three are declared after 203022 but have the values 203010 to 203012, which lie
        /// below the preceding block. Lookups by value do not depend on where a member is written.
        /// </summary>
        MasterOfTheMill = 203010,
        MasterRaven = 203011,
        RavenVessel = 203012,


        WitchHunterStorgz = 204000,
        WitchHuntersSword = 204001,
        PirateSlime = 204002,
		PirateSlimeNoBombs = 2040021,
        ShellTentacle = 204003,
		HairyHalflingPirate = 204004,
        BaldHalflingPirate = 204005,
        Leviathan = 204006,
        ElusiveLuckFisher = 204007,
        Tormentress = 204010,
        CrewSkeleton = 204011,
        WitchHunterStorgzFirstAppearance = 204020,


        FirstHero = 205010,
        BrotherhoodCounsellor = 205011,
        BrotherhoodKnightGlaive = 205012,
        FirstHeroAvatar = 205013,

		ElusiveLuck = 206000,


		BlowUpDummy = 999997,
        InvisibleDummy = 999998,
		MonsterBuilderDummy = 999999,
    }
}
