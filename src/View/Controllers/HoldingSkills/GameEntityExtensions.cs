using Infrastructure.Identifiers;

namespace View.Controllers.HoldingSkills {
    public static class GameEntityExtensions {
        /// <summary>
        /// Adds a fresh general identifier and returns the same entity for chaining.
        /// </summary>
        public static GameEntity WithNewId(this GameEntity entity) =>
            entity.AddId(Assets.CodeBase.Common.Game.Identifiers.Next(Identity.General));
    }
}
