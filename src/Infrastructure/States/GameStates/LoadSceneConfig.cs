/*
 * Describes a scene-load target as a PositionOnLevel, plus flags for town-portal use, return via
 * the back portal, and loading from saved progress. A plain scene name converts implicitly to a
 * config with all flags off.
 */
using Assets.CodeBase.Data.World;

namespace Infrastructure.States.GameStates
{
    public struct LoadSceneConfig
    {
        public readonly PositionOnLevel PositionOnLevel;
        public readonly bool UseTownPortal;
        /// <summary>
        /// Left writable so the extension below can set it in an object initializer; both
        /// constructors start it at false.
        /// </summary>
        public bool FromProgressLoad;
        public readonly bool FromBackTownPortal;
        
        public LoadSceneConfig(PositionOnLevel positionOnLevel, bool useTownPortal = false, bool fromBackTownPortal = false)
        {
            PositionOnLevel = positionOnLevel;
            UseTownPortal = useTownPortal;
            FromBackTownPortal = fromBackTownPortal;
            FromProgressLoad = false;
        }
        
        public LoadSceneConfig(string sceneName, bool useTownPortal = false, bool fromBackTownPortal = false)
        {
            PositionOnLevel = new PositionOnLevel(sceneName);
            UseTownPortal = useTownPortal;
            FromProgressLoad = false;
            FromBackTownPortal = fromBackTownPortal;
        }

        public static implicit operator LoadSceneConfig(string sceneName) => 
            new LoadSceneConfig(new PositionOnLevel(sceneName));
    }

    public static class LoadSceneConfigExtensions
    {
        /// <summary>
        /// Builds a new value rather than changing the copy it receives. Only position and
        /// UseTownPortal carry over, so FromBackTownPortal resets to false.
        /// </summary>
        public static LoadSceneConfig FromProgressLoad(this LoadSceneConfig config) => 
            new LoadSceneConfig(config.PositionOnLevel, config.UseTownPortal) { FromProgressLoad = true };
    }
}
