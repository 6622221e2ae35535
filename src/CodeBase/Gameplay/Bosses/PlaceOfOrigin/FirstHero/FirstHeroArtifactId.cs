/*
 * Artifact kinds, with Unknown (0) as the default and three real ids from 1 to 3.
 */
namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
	public enum FirstHeroArtifactId
	{
		Unknown = 0,
		ParryShield = 1,
		CrystalSword = 2,
		ElementResistance = 3
	}
}
