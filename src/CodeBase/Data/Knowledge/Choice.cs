/*
 * Lists the story choices and discoveries that knowledge data can record, each under an explicit
 * integer value. Odin's DropdownGroup attribute sorts them into per-area submenus in the inspector
 * dropdown. The grouping comes only from the attribute, not from a member's value or position.
 */
using Sirenix.OdinInspector;

namespace CodeBase.Data.Knowledge
{
    public enum Choice
    {
        /// <summary>
        /// No member has the value 0, so default(Choice) is an unnamed value rather than any
        /// recorded choice.
        /// </summary>
        [DropdownGroup("Midget Caves")]MidgetCavesUnused = 100000,
        [DropdownGroup("Midget Caves")]MachinePartInTechnocauldron = 100001,
        [DropdownGroup("Midget Caves")]BloodInTechnocauldron = 100002,
        [DropdownGroup("Midget Caves")]CauldronFound = 100003,
        [DropdownGroup("Midget Caves")]RagePowderInTechnocauldron = 100004,
        [DropdownGroup("Midget Caves")]BerserksOvercharged = 100005,
        [DropdownGroup("Midget Caves")]KitchenCauldronFound = 100006,
        [DropdownGroup("Midget Caves")]TraitorsAllied = 100007,
        [DropdownGroup("Midget Caves")]RanawayPrisonerSpared = 100011,
        [DropdownGroup("Midget Caves")]MachinePartWasTainted = 100012,
        [DropdownGroup("Midget Caves")]PartLootersFound = 100013,
        [DropdownGroup("Midget Caves")]TraitorsNotAllied = 100014,
        [DropdownGroup("Midget Caves")]LabDoorFound = 100015,
        [DropdownGroup("Midget Caves")]MachineArrangementSeen = 100016,
        [DropdownGroup("Midget Caves")]CavesFleeingMidgetsSpared = 100020,
        [DropdownGroup("Midget Caves")]CavesFleeingMidgetsKilled = 100021,
        [DropdownGroup("Midget Caves")]CircusBossFightIntroSeen = 100031,
        [DropdownGroup("Challenge Level")]ChallengeUnused = 200000,
        [DropdownGroup("Challenge Level")]SpiderTransformationSeen = 200001,
        [DropdownGroup("Challenge Level")]ElectricTwinsIntroSeen = 200002,
        [DropdownGroup("Challenge Level")]PaperDragonIntroSeen = 200003,
        /// <summary>
        /// This member is grouped under Challenge Level even though its value 200501 sits apart
        /// from 200001 to 200003, because only the attribute decides the submenu.
        /// </summary>
        [DropdownGroup("Challenge Level")]FirstWitchHunterIntroSeen = 200501,
        [DropdownGroup("Lower Archives")]LeechPrinceIntroSeen = 300001,
        [DropdownGroup("Lower Archives")]LibraryPuzzleEnergyActivated = 300020,
        [DropdownGroup("Fishmen Town")]FisherTownUnused = 400000,
        /// <summary>
        /// Declared among the Fishmen Town entries but tagged The Mill, so it appears in that
        /// submenu. Its value 300100 lies next to the Lower Archives ids.
        /// </summary>
        [DropdownGroup("The Mill")]MasterOfTheMillIntroSeen = 300100,
        [DropdownGroup("Fishmen Town")]WitchHunterIntroSeen = 400001,
        [DropdownGroup("Fishmen Town")]TormentressIntroSeen = 400010,
        [DropdownGroup("Fishmen Town")]ChesterGivenFirstHeroBrotherHeart = 400050,
        [DropdownGroup("Fishmen Town")]ChesterGivenTormentressHeart = 400051,
        [DropdownGroup("Fishmen Town")]ChesterDeclined = 400052,
        /// <summary>
        /// TormentressSaved and TormentressWasntSaved are separate members, each with its own
        /// value.
        /// </summary>
        [DropdownGroup("Fishmen Town")]TormentressSaved = 400060,
        [DropdownGroup("Fishmen Town")]TormentressWasntSaved = 400061,
        [DropdownGroup("Place of Origin")]PlaceOfOriginUnused = 500000,
        [DropdownGroup("Place of Origin")]FirstPuzzleIsSun = 500001,
        [DropdownGroup("Place of Origin")]FirstPuzzleIsMoon = 500002,
        [DropdownGroup("Place of Origin")]SoldFriendsToGreed = 500003,
        [DropdownGroup("Place of Origin")]FirstHeroIntroSeen = 500020,
    }
}
