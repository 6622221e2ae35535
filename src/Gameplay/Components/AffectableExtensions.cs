using Assets.CodeBase.Gameplay.Mechanics;

namespace Gameplay.Components
{
    public static class AffectableExtensions
    {
        /// <summary>
        /// The game entity that carries this affectable's id, or null.
        /// </summary>
        public static GameEntity AttachedEntity(this IAffectable affectable) =>
            Contexts.sharedInstance.game.GetEntityWithAffectableId(affectable.Id);
    }
}
