using Assets.CodeBase.Common.Extensions;

namespace Gameplay.Bosses.Midgets
{
    public static class CastExtensions
    {
        /// <summary>
        /// Starts a cast of the given length; the spellcast systems play it and end it when the
        /// duration runs out.
        /// </summary>
        public static GameEntity CastFor(this GameEntity caster, float duration) =>
            caster
                .ReplaceCastDuration(duration)
                .With(x => x.isStartCasting = true);
    }
}
