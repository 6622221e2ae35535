namespace Assets.CodeBase.StaticData.EntityIds
{
  /// <summary>
  /// Achievement ids. The member name is the achievement's key on Steam and GOG, and the value is
  /// the PrototypeId of its AchievementPrototype.
  /// </summary>
  public enum AchievementTypeId
  {
    Unknown = 0,
    AllDeathHero = 1,
    AllHearts = 2,
    AllSet = 3,
    BringPartToBetrayer = 4,
    DefeatElectricTwins = 5,
    DefeatElementalSpider = 6,
    DefeatLeechPrince = 7,
    DefeatMagician = 8,
    DefeatMorzok = 9,
    DefeatPaperDragon = 10,
    DefeatStorgz = 11,
    DefeatTormentress = 12,
    Die20Times = 13,
    DyingAlbert = 14,
    ElusiveLuck = 15,
    EscapeStorgz = 16,
    Exterminator = 17,
    FindTruthFirstHero = 18,
    FixedUntransformedWithRaven = 19,
    GoldOrSoul_Gold = 20,
    GoldOrSoul_Soul = 21,
    KillYourself = 22,
    KitchenSabotage = 23,
    LevelUp20 = 24,
    LevelUp40 = 25,
    Librarian = 26,
    LoveFixed = 27,
    Pacifist = 28,
    PetTheDog = 29,
    Reach10000Gold = 30,
    ReturnOldSailorsFriend = 31,
    RevivedChestersFriend = 32,
    Riposte70 = 33,
    ScreamingBarrel = 34,
    SolvedAlchemyPuzzle = 35,
    TaintedMachinePart = 36,
    DefeatMiller = 37, DefeatFirstHero = 38,
  }
}
