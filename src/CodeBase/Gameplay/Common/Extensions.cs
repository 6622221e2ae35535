/*
 * Finds the first attached module of type T on a game monster. It returns null when the monster is
 * destroyed or null, when it has no modules, or when none of its modules is a T.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Common.Extensions;

namespace CodeBase.Gameplay.Common
{
    public static class Extensions
    {
        public static T GetBehaviour<T>(this IGameMonster gameMonster) where T : class
        {
            if (gameMonster.IsDestroyedOrNull())
                return default;
            if (gameMonster.AttachedModules.IsNullOrEmpty())
                return default;
            return gameMonster.AttachedModules.Find(x => x is T) as T;
        }
    }
}
