/*
 * Tags destructible objects. Unknown (0) is the default, and Rat is the only tag.
 */
namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public enum DestructableObjectTags
    {
        Unknown = 0,
        Rat = 1
    }
}
