/*
 * Identifies death tips by explicit values from Unknown at 0 to 39, with no gaps. Odin's
 * DropdownGroup places each tip in an inspector submenu: GUI, Mechanics, Gameplay, Enemies, Items,
 * Challenge or Gear.
 */
using System;
using Sirenix.OdinInspector;

namespace CodeBase.Gameplay.DeathTips
{
	[Serializable]
	public enum DeathTipsId
	{
		/// <summary>
		/// Unknown is 0, so default(DeathTipsId) is Unknown.
		/// </summary>
		Unknown = 0,
		[DropdownGroup("GUI")] DeflectJars = 1,
		[DropdownGroup("Mechanics")] StrongToRiposte = 2,
		[DropdownGroup("Mechanics")] IncreasedOverDots = 3,
		[DropdownGroup("Mechanics")] BonfiresHeal = 4,
		[DropdownGroup("GUI")] MForMap = 5,
		[DropdownGroup("GUI")] TabForBag = 6,
		[DropdownGroup("Gameplay")] ItemsBreakOrUpgrade = 7,
		[DropdownGroup("Mechanics")] ToughBreakables = 8,
		[DropdownGroup("Gameplay")] DodgeProjectiles = 9,
		[DropdownGroup("Gameplay")] DodgeBombs = 10,
		[DropdownGroup("Mechanics")] ResurrectOnWounds = 11,
		[DropdownGroup("Mechanics")] LotOfVibrancesHeal = 12,
		[DropdownGroup("Mechanics")] VibrancesHaveDotsOnFirst = 13,
		[DropdownGroup("Mechanics")] CastInGold = 14,
		[DropdownGroup("Mechanics")] BrokenWeaponsUseful = 15,
		[DropdownGroup("Gameplay")] ParryRestoreStamina = 16,
		[DropdownGroup("Gameplay")] ItemSets = 17,
		[DropdownGroup("GUI")] AltToSeeLoot = 18,
		[DropdownGroup("GUI")] DialogsFastForward = 19,
		[DropdownGroup("GUI")] CodexIsABook = 20,
		[DropdownGroup("GUI")] LoreWithL = 21,
		[DropdownGroup("GUI")] QuickTrade = 22,
		[DropdownGroup("Gameplay")] ReleaseCharge = 23,
		[DropdownGroup("Gameplay")] CatchCharge = 24,
		[DropdownGroup("Enemies")] SlimeBombsKill = 25,
		[DropdownGroup("Enemies")] VoidZones = 26,
		[DropdownGroup("Enemies")] LeechesAreFlammable = 27,
		[DropdownGroup("Items")] Burnables = 28,
		[DropdownGroup("Enemies")] ParryLightning = 29,
		
		/// <summary>
		/// The Challenge group starts at 30, but members 35 to 39 return to Enemies and Gear.
		/// Grouping follows each member's attribute, not its position in the list.
		/// </summary>
		[DropdownGroup("Challenge")]MirrorsMove = 30,
		[DropdownGroup("Challenge")]Dropper = 31,
		[DropdownGroup("Challenge")]ChargeReceivers = 32,
		[DropdownGroup("Challenge")]DodgeBarrels = 33,
		[DropdownGroup("Challenge")]ParryRangedShots = 34,
		[DropdownGroup("Enemies")] MorzokDodgeProjectiles = 35,
		[DropdownGroup("Enemies")] MagicianInvisibleTakesDamage = 36,
		[DropdownGroup("Enemies")] MillerRavenDependsOnRavens = 37,
		[DropdownGroup("Enemies")] TormentressDeflectCannonballs = 38,
		/// <summary>
		/// This is the last member, at 39. A new tip added after it with the next number leaves all
		/// existing values intact.
		/// </summary>
		[DropdownGroup("Gear")] FirstHeroArtifactsRoll = 39
	}
}
