namespace CodeBase.View.Controllers.Hero.Death
{
    public enum DeathKind
    {
        /// <summary>
        /// Each member names the cause of the hero's death, as the trailing notes say.
        /// </summary>
        HeadOff, // head cut by underwater axe
        HeavyHeadSunder, // head cut because eldritch statue 
        Burned, // burned by fire skill
        Electrocuted, // killed by electric projectile
        BleedOut, // killed by bleed 
        Poisoned, // killed by poison
        Radiance, // killed by light
        Frozen, // killed by ice
    }
}
