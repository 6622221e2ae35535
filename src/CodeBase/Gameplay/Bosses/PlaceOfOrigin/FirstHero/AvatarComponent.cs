/*
 * Attack-context component that holds a reference to a FirstHeroAvatar.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Attack]
    public class AvatarComponent : Entitas.IComponent
    {
        public FirstHeroAvatar Value;
    }
}
