/*
 * Delegate runners guarded by a flag or a null check, a Resources load-and-instantiate helper, a
 * random chance roll and shortcuts to the Entitas shared contexts.
 */
using Entitas;
using UnityEngine;

namespace Assets.CodeBase.Common.Extensions
{
    public static class StaticCleaners
    {
        public static void Do(System.Action apply, bool when)
        {
            if (when)
                apply();
        }
        
        public static void Do(System.Action apply, object @for)
        {
            if (@for != null)
                apply();
        }

        public static string As(System.Func<string> action, object @for)
        {
            if (@for == null)
                return null;

            return action();
        }
        
        public static string With(System.Func<string> action, object @for)
        {
            if (@for == null)
                return null;

            return action();
        }

        /// <summary>
        /// Returns a new instance of the asset at the Resources path, or null for a null path or a
        /// missing asset.
        /// </summary>
        public static T SafeInstantiate<T>(string at) where T : Object
        {
            if (at == null)
                return null;
            
            var entity = Resources.Load<T>(at);
            if (entity != null)
                return Object.Instantiate(entity);

            return null;
        }

        /// <summary>
        /// Float Random.Range includes both ends, so chance 1 always passes and chance 0 passes
        /// only on an exact 0 roll.
        /// </summary>
        public static bool Roll(this float chance) =>
            Random.Range(0f, 1f) <= chance;

        /// <summary>
        /// Each call reads Contexts.sharedInstance again.
        /// </summary>
        public static GameContext GameContext() => Contexts.sharedInstance.game;
        public static AttackContext AttackContext() => Contexts.sharedInstance.attack;
        public static AffectionContext AffectionContext() => Contexts.sharedInstance.affection;
        public static EffectContext EffectContext() => Contexts.sharedInstance.effect;
    }
}
