/*
 * Names the parts of a doll rig. Values run from 1 to 11, so the default 0 is not a named part.
 */
namespace Assets.CodeBase.View.Components.Animation.Doll
{
    public enum DollPart
    {
        Head = 1,
        Body = 2,
        HandBack = 3,
        FootBack = 4,
        LegBack = 5,
        HandFront = 6,
        FootFront = 7,
        Weapon = 8,
        Shadow = 9,
        ShieldBones = 10,
        Shield = 11
    }
}
